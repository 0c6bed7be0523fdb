/*
 * Drives the player with key presses and frames, and checks how the game manager responds: Tab
 * starts the game, letter keys spawn prefabs at the creation point, arrows move and jump, Delete
 * and Backspace erase red blocks, and exits or the 9-then-digit sequence switch levels. Press
 * holds a key for one frame and releases it in the next, so each check sees the state after the
 * release frame. Later steps in a test rely on the positions and level left by the earlier steps.
 */
using System.IO;
using Pathfinding;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void Tab_released_starts_the_game_once_at_the_first_respawn_point()
    {
        // The game must not start on the frame Tab is held; it starts on the next frame, when Tab
        // is released.
        Engine.Frame(KeyCode.Tab);
        Assert.False(demo.manager.gameStart);
        Engine.Frame();
        Assert.True(demo.manager.gameStart);
        Assert.Equal(demo.manager.respawnPos[0].position, demo.player.transform.position);

        // After the player is moved, a second Tab press must leave it where it is, so the start
        // and the move to respawnPos[0] happen once.
        demo.player.transform.position = new Vector3(-5, 0);
        Press(KeyCode.Tab);
        Assert.Equal(new Vector3(-5, 0), demo.player.transform.position);
    }

    [Fact]
    public void Typing_spawns_the_space_then_letters_from_level_1_only_with_room_behind()
    {
        // Until Space has been typed, a letter key spawns nothing.
        Press(KeyCode.Tab);
        Press(KeyCode.B);
        Assert.Null(GameObject.Find("B(Clone)"));
        Press(KeyCode.Space);
        Assert.NotNull(GameObject.Find("Space(Clone)"));

        // 9 then 1 switches to level 1, where a letter key spawns an unparented clone exactly at
        // createPos.
        Press(KeyCode.Alpha9);
        Press(KeyCode.Alpha1);
        Press(KeyCode.B);
        var b = GameObject.Find("B(Clone)");
        Assert.Null(b.transform.parent);
        Assert.Equal(demo.manager.createPos.position, b.transform.position);

        // B now stands just left of the player.
        Press(KeyCode.C);
        // With B standing in the spot behind the player, no C clone appears.
        Assert.Null(GameObject.Find("C(Clone)"));
    }

    [Fact]
    public void Arrows_move_the_player_and_Up_jumps_only_from_a_platform()
    {
        var start = demo.player.transform.position;
        Frames(3, KeyCode.RightArrow);
        var right = demo.player.transform.position;
        Assert.True(right.x > start.x);
        // createPos follows the player: its x is the floor of the player's x minus 0.05, so a
        // player at x 2.7 gives 1.95.
        Assert.Equal(Mathf.Floor(right.x) - 0.05f, demo.manager.createPos.position.x);
        Frames(4, KeyCode.LeftArrow);
        Assert.True(demo.player.transform.position.x < right.x);

        Press(KeyCode.UpArrow);
        Assert.True(demo.player.transform.position.y > start.y);

        // In mid-air with no velocity, Up must not lift the player; one extra frame after the
        // press lets any jump show before y is checked to still be exactly 10.
        demo.player.transform.position = new Vector3(-5, 10);
        demo.player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Press(KeyCode.UpArrow);
        Engine.Frame();
        Assert.Equal(10, demo.player.transform.position.y);
    }

    [Fact]
    public void Delete_and_Backspace_erase_red_blocks_beside_the_player_only()
    {
        var at = demo.player.transform.position;
        // A red block one unit to the right and an untagged block 0.9 units to the left, both on
        // the platform layer; Delete acts on the right side and Backspace on the left.
        var right = Demo.Box("Right", at.x + 1, at.y, "Red", Demo.PlatformLayer);
        var behind = Demo.Box("Behind", at.x - 0.9f, at.y, "Untagged", Demo.PlatformLayer);

        Press(KeyCode.Delete);
        Assert.False(Alive(right));

        Press(KeyCode.Backspace);
        Assert.True(Alive(behind));
        // Retagging the same block red makes the next Backspace erase it, so only the tag decided
        // the earlier result.
        behind.tag = "Red";
        Press(KeyCode.Backspace);
        Assert.False(Alive(behind));
    }

    [Fact]
    public void Exit_and_skip_keys_switch_levels_and_the_snake()
    {
        // One frame on the Exit is enough to set LevelIndex to 1 and move the player to
        // respawnPos[1].
        demo.player.transform.position = GameObject.Find("Exit").transform.position;
        Engine.Frame();
        Assert.Equal(1, demo.manager.LevelIndex);
        Assert.Equal(demo.manager.respawnPos[1].position, demo.player.transform.position);

        var snake = demo.snake.GetComponent<npcSnake>();
        var light = demo.player.transform.GetChild(0).gameObject;
        // 9 then 4 switches to level 4, where the snake has a pending Invoke and the player's
        // first child is switched off; 9 then 3 reverses both and places the player at
        // respawnPos[3].
        Press(KeyCode.Alpha9);
        Press(KeyCode.Alpha4);
        Assert.True(snake.IsInvoking());
        Assert.False(light.activeSelf);
        Press(KeyCode.Alpha3);
        Assert.False(snake.IsInvoking());
        Assert.True(light.activeSelf);
        Assert.Equal(demo.manager.respawnPos[3].position, demo.player.transform.position);
    }

    [Fact]
    public void Escape_ends_the_run()
    {
        // The input holds Escape and four empty lines, and the run must return 2.
        Assert.Equal(2, Demo.Run(new StringReader("Escape\n\n\n\n")));
    }

    [Fact]
    public void Points_text_shows_the_points()
    {
        Engine.Frame();
        // After one frame the text shows the current points against 100.
        Assert.Equal("0 / 100", player.pointsText.text);
    }

    [Fact]
    public void Room_13_enables_the_special_collider_and_the_destination_setter()
    {
        var special = GameObject.Find("specialCollider").GetComponent<BoxCollider2D>();
        Engine.Frame();
        Assert.False(special.enabled);
        // Setting the room index and running one frame is enough for both the special collider and
        // the player's AIDestinationSetter to be enabled.
        demo.rooms.CurrentRoomIndex = 13;
        Engine.Frame();
        Assert.True(special.enabled);
        Assert.True(demo.player.GetComponent<AIDestinationSetter>().enabled);
    }
}
