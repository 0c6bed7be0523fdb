/*
 * Checks how letter clones shot at stage targets, the snake, the bird, respawn zones and the
 * window change the scene. Target builds a box carrying colliderReturn with a stage type and the
 * expected clone name, Door builds a named box with a sprite renderer, and Shoot places a letter
 * clone on an object for one frame so the collision handlers run. A door counts as open when its
 * sprite is demo.stages.doorOpen and its collider is disabled. Several tests first set fields on
 * demo.stages, such as quiz, activeObjs or the room 3 animators, because the handlers read them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
    /// <summary>
    /// Targets sit at y 30 and are spaced along x so they do not overlap. answer is the clone's
    /// full name, including the "(Clone)" suffix that Instantiate appends. Targets built with
    /// trigger set to false are the ones the player touches.
    /// </summary>
    static GameObject Target(int stageType, string answer, float x, bool trigger = true)
    {
        var g = Demo.Box("Target", x, 30, trigger: trigger);
        var target = g.AddComponent<colliderReturn>();
        target.stageType = stageType;
        target.answer = answer;
        return g;
    }

    static GameObject Door(string name)
    {
        // Doors sit at y -50, away from the targets at y 30. Each test uses the name of the door
        // its stage opens, for example stage1_door for type 1.
        var door = Demo.Box(name, 0, -50);
        door.AddComponent<SpriteRenderer>();
        return door;
    }

    void AssertOpen(GameObject door)
    {
        Assert.Same(demo.stages.doorOpen, door.GetComponent<SpriteRenderer>().sprite);
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void Stage1_opens_its_door_on_the_third_right_letter_and_destroys_a_wrong_one()
    {
        var door = Door("stage1_door");
        var targets = new[] { Target(1, "C(Clone)", 0), Target(1, "A(Clone)", 3), Target(1, "T(Clone)", 6) };
        // A wrong letter is destroyed while its target stays. Then C, A and T must each hit their
        // own target, and the door stays closed until the third.
        var wrong = Shoot('X', targets[0]);
        Assert.False(Alive(wrong));
        Assert.True(Alive(targets[0]));

        Shoot('C', targets[0]);
        Shoot('A', targets[1]);
        Assert.Null(door.GetComponent<SpriteRenderer>().sprite);
        Shoot('T', targets[2]);
        AssertOpen(door);
        // The last target is destroyed as the door opens.
        Assert.False(Alive(targets[2]));
    }

    [Fact]
    public void Stage7_adds_each_quiz_once_and_opens_its_door_at_100_points()
    {
        var door = Door("stage3_door");
        // Entry 2 differs from the others, and quiz2 is the quiz that leaves the points at 10
        // after quiz1 added 10.
        demo.stages.quiz = new[] { 1, 2, 1, 1, 1, 1, 1 };
        GameObject Quiz(string number, float x)
        {
            var g = Target(7, "A(Clone)", x);
            g.GetComponent<colliderReturn>().quizNumber = number;
            return g;
        }

        Shoot('A', Quiz("quiz1", 0));
        Assert.Equal(10, player.currentPoints);
        Shoot('A', Quiz("quiz2", 3));
        Assert.Equal(10, player.currentPoints);
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);

        // From 90, the third right answer reaches 105, at least 100, which opens stage3_door and
        // turns the points text red.
        player.currentPoints = 90;
        Shoot('A', Quiz("quiz3", 6));
        Assert.Equal(105, player.currentPoints);
        AssertOpen(door);
        Assert.Equal(Color.red, player.pointsText.color);
    }

    [Fact]
    public void Stage5_raises_the_wall_then_enables_the_next_collider_after_a_delay()
    {
        var wall = new GameObject("invisibleStageWall");
        // activeObjs needs at least six entries because the wall is read from index 5, and
        // Room5Colliders needs seven because index 6 is the one checked.
        demo.stages.activeObjs = new GameObject[8];
        demo.stages.activeObjs[5] = wall;
        demo.stages.Room5Colliders = Enumerable.Range(0, 7).Select(i => Demo.Box("Room5", 0, -60).GetComponent<BoxCollider2D>()).ToArray();
        foreach (var c in demo.stages.Room5Colliders) c.enabled = false;

        var target = Target(5, "A(Clone)", 0);
        // The hit raises the wall to y 1 at once. The seventh collider stays off on the first
        // frame after Shoot's own frame and turns on in the second, and room5 ends at 5.
        Shoot('A', target);
        Assert.Equal(1, wall.transform.position.y);
        Engine.Frame();
        Assert.False(demo.stages.Room5Colliders[6].enabled);
        Engine.Frame();
        Assert.True(demo.stages.Room5Colliders[6].enabled);
        Assert.Equal(5, demo.stages.room5);
        Assert.False(Alive(target));
    }

    [Fact]
    public void Stage_types_2_3_4_and_8_reach_their_results()
    {
        var hide = Target(2, "H(Clone)", 0);
        var hidden = Demo.Box("hidden", 0, 40);
        hidden.GetComponent<BoxCollider2D>().enabled = false;
        hidden.AddComponent<SpriteRenderer>().enabled = false;
        // hidden is a child of the type 2 target, and the H hit must enable both its sprite and
        // its collider.
        hidden.transform.SetParent(hide.transform);
        var exit = new GameObject("Exit_stage1");
        exit.SetActive(false);
        // Only index 0 is given, holding the inactive Exit_stage1 that must become active. The
        // counters below are preset so that the single hits that follow reach each result.
        demo.stages.activeObjs = new[] { exit };
        demo.stages.animator_room3 = Enumerable.Range(0, 4).Select(i => new GameObject("rock").AddComponent<Animator>()).ToArray();
        demo.stages.corInt_exit = 3;
        demo.stages.corInt_room3 = 3;
        demo.stages.stage_End = 2;
        var door = Door("stage4_door3");

        Shoot('H', hide);
        Shoot('E', Target(3, "E(Clone)", 3));
        Shoot('R', Target(4, "R(Clone)", 6));
        Shoot('D', Target(8, "D(Clone)", 9));

        Assert.True(hidden.GetComponent<SpriteRenderer>().enabled);
        Assert.True(hidden.GetComponent<BoxCollider2D>().enabled);
        Assert.True(exit.activeSelf);
        Assert.True(demo.stages.animator_room3[0].GetBool("down"));
        AssertOpen(door);
    }

    [Fact]
    public void Stage_targets_send_the_player_to_their_points()
    {
        // Each pair is a stage type and the point where a non-trigger target of that type sends
        // the player on contact. The targets are spread along x at type times 3.
        var sent = new[] { (2, new Vector3(49, -20)), (3, new Vector3(52.5f, -37.5f)), (4, new Vector3(72.5f, -2.5f)), (6, new Vector3(18.5f, -36.5f)) };
        foreach (var (type, to) in sent)
        {
            var target = Target(type, "A(Clone)", type * 3, false);
            demo.player.transform.position = target.transform.position;
            Engine.Frame();
            Assert.Equal(to, demo.player.transform.position);
        }

        // A trigger type 5 target sends the player to the same point as type 6, while a solid type
        // 5 target instead sets up_stage5 on its own Animator.
        var trap = Target(5, "A(Clone)", 30);
        demo.player.transform.position = trap.transform.position;
        Engine.Frame();
        Assert.Equal(new Vector3(18.5f, -36.5f), demo.player.transform.position);

        var rising = Target(5, "A(Clone)", 33, false);
        var animator = rising.AddComponent<Animator>();
        demo.player.transform.position = rising.transform.position;
        Engine.Frame();
        Assert.True(animator.GetBool("up_stage5"));
    }

    [Fact]
    public void Snake_sheds_a_segment_per_letter_of_its_name_then_opens_its_door()
    {
        var snake = demo.snake.GetComponent<npcSnake>();
        // The body objects are captured before any shot, so they can still be checked after the
        // list empties. N as the first letter is destroyed and leaves all four segments.
        var body = snake.snake.Select(t => t.gameObject).ToList();
        var wrong = Shoot('N', demo.snake);
        Assert.False(Alive(wrong));
        Assert.Equal(4, snake.snake.Count);

        // S, N, A and K each remove one segment, so the list ends empty. E then opens stage4_door1
        // and removes the snake.
        foreach (var letter in "SNAK") Shoot(letter, demo.snake);
        Assert.Empty(snake.snake);
        Assert.DoesNotContain(body, Alive);
        Shoot('E', demo.snake);
        AssertOpen(GameObject.Find("stage4_door1"));
        Assert.False(Alive(demo.snake));
    }

    [Fact]
    public void Snake_steps_toward_the_player_each_second_in_level_4_and_sends_it_back()
    {
        var snake = demo.snake.GetComponent<npcSnake>();
        var head = demo.snake.transform.position;
        Press(KeyCode.Alpha9);
        Press(KeyCode.Alpha4);
        // The head does not move during the first 9 frames and steps one unit in x on the 10th.
        // Segment 0 takes the old head position, and segment 1 sits one unit behind it at y 0.
        Frames(9);
        Assert.Equal(head, demo.snake.transform.position);
        Engine.Frame();
        Assert.Equal(head.x + 1, demo.snake.transform.position.x);
        Assert.Equal(head, snake.snake[0].position);
        Assert.Equal(new Vector3(head.x - 1, 0), snake.snake[1].position);

        // Touching the head sends the player to respawnPos[4].
        demo.player.transform.position = demo.snake.transform.position;
        Engine.Frame();
        Assert.Equal(demo.manager.respawnPos[4].position, demo.player.transform.position);
    }

    [Fact]
    public void Bird_loses_a_part_per_letter_of_its_name_and_its_parts_send_the_player_back()
    {
        var door = Door("stage4_door2");
        var bird = Demo.Box("Bird", 20, 30, trigger: true);
        // Four parts at x 24, 26, 28 and 30, held by the npcBird on a separate trigger box at x
        // 20.
        var parts = Enumerable.Range(0, 4).Select(i => Demo.Box("BirdBody", 24 + i * 2, 30, trigger: true)).ToArray();
        foreach (var part in parts) part.AddComponent<birdBody>();
        bird.AddComponent<npcBird>().birdBody = parts;

        Shoot('I', bird);
        Assert.All(parts, p => Assert.True(Alive(p)));
        foreach (var letter in "BIR") Shoot(letter, bird);
        Assert.Equal(new[] { true, false, false, false }, parts.Select(Alive));
        Shoot('D', bird);
        AssertOpen(door);
        Assert.False(Alive(bird));

        // A part left over still sends the player to (50, -89) on contact and destroys a letter
        // shot onto it.
        demo.player.transform.position = parts[0].transform.position;
        Engine.Frame();
        Assert.Equal(new Vector3(50, -89), demo.player.transform.position);
        Assert.False(Alive(Shoot('A', parts[0])));
    }

    [Fact]
    public void Respawn_zone_returns_the_player_and_the_window_drops_red_blocks_leaving_it()
    {
        var zone = Demo.Box("Zone", 0, 30);
        // The zone's checkpoint is respawnPos[2], so touching it puts the player there, and a
        // letter shot at it is destroyed.
        zone.AddComponent<respawnZone>().stagecheckPoint = demo.manager.respawnPos[2];
        demo.player.transform.position = zone.transform.position;
        Engine.Frame();
        Assert.Equal(demo.manager.respawnPos[2].position, demo.player.transform.position);
        Assert.False(Alive(Shoot('A', zone)));

        // The window is a trigger. P is retagged Untagged while R keeps its prefab's tag, then
        // both are moved out to (10, 40), and only the red one is destroyed on leaving.
        var window = Demo.Box("Window", 10, 30, trigger: true);
        window.AddComponent<windowCollider>();
        var red = Shoot('R', window);
        var plain = Shoot('P', window);
        plain.tag = "Untagged";
        red.transform.position = plain.transform.position = new Vector3(10, 40);
        Engine.Frame();
        Assert.False(Alive(red));
        Assert.True(Alive(plain));
    }
}
