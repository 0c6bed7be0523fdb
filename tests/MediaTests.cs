/*
 * Checks the scene's audio lookup by name, the CSV reader that fills text fields, the
 * camera-target timeline track and the room-transition log messages, each against a scene freshly
 * built by SceneTest. Timeline clips come from the Clip helper and are bound through the
 * director's exposed reference "target", and console output is captured with Log so logged
 * messages can be counted or searched.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

public class MediaTests : SceneTest
{
    [Fact]
    public void Music_plays_BGM_at_start_the_typing_sound_on_a_typed_key_and_logs_unknown_names()
    {
        // Sources are found by GameObject name; First throws when no entry has that name, so a
        // renamed source fails here rather than at an assertion.
        AudioSource Source(string name) => demo.audio.music.First(s => s.name == name).audioSource;
        Assert.True(Source("BGM").isPlaying);
        Assert.True(Source("BGM").loop);
        Assert.False(Source("typingSound").isPlaying);

        // Tab is pressed before Space, and the typing sound is checked only after both presses.
        Press(KeyCode.Tab);
        Press(KeyCode.Space);
        Assert.True(Source("typingSound").isPlaying);
        demo.audio.Stop("BGM");
        Assert.False(Source("BGM").isPlaying);

        // Both an unknown Play and an unknown Stop must log. Splitting on the message and
        // subtracting one counts its occurrences: two messages give three pieces.
        var log = Log(() => { demo.audio.Play("Nope"); demo.audio.Stop("Nope"); });
        Assert.Equal(2, log.Split("-There's no music name matched-").Length - 1);
    }

    [Fact]
    public void CSVreader_writes_the_values_into_its_texts()
    {
        var csv = new GameObject("CSV").AddComponent<CSVreader>();
        // Two lines of two comma-separated values fill the four texts in row order: a and b from
        // the first line, then c and d.
        csv.TextAssetData = new TextAsset("a,b\nc,d\n");
        csv.stageText = Enumerable.Range(0, 4).Select(i => new GameObject("Text").AddComponent<Text>()).ToArray();
        Engine.Frame();
        Assert.Equal(new[] { "a", "b", "c", "d" }, csv.stageText.Select(t => t.text));
    }

    /// <summary>
    /// Adds one clip to the track at the given start time, with its camera target resolved through
    /// the exposed name "target" that the test sets on the director.
    /// </summary>
    static TimelineClip Clip(PC2DAddOrRemoveCameraTargetTrack track, double start, PC2DAddOrRemoveCameraTarget action)
    {
        var clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
        clip.start = start;
        var asset = (PC2DAddOrRemoveCameraTargetClip)clip.asset;
        asset.template.action = action;
        asset.cameraTarget.exposedName = "target";
        return clip;
    }

    [Fact]
    public void Camera_target_track_adds_then_removes_its_target()
    {
        var track = new PC2DAddOrRemoveCameraTargetTrack();
        var add = Clip(track, 1, PC2DAddOrRemoveCameraTarget.Add);
        var remove = Clip(track, 2, PC2DAddOrRemoveCameraTarget.Remove);
        var target = new GameObject("Target").transform;
        var director = new GameObject("Director").AddComponent<PlayableDirector>();
        director.playableAsset = track;
        director.SetReferenceValue("target", target);
        var targets = ProCamera2D.Instance.CameraTargets;

        // The target is expected to be absent after 9 frames, present after 12, still present
        // after 19 and gone after 22, which brackets the clip starts at 1 and 2.
        Frames(9);
        Assert.Equal("Add Camera Target", add.displayName);
        Assert.Equal("Remove Camera Target", remove.displayName);
        Assert.Empty(targets);
        Frames(3);
        Assert.Equal(new[] { target }, targets);
        Frames(7);
        Assert.Single(targets);
        Frames(3);
        Assert.Empty(targets);
    }

    [Fact]
    public void Room_events_log_the_rooms_they_are_given()
    {
        var rooms = new GameObject("Rooms").AddComponent<RoomsEventsExample>();
        // Current room comes first and previous room second in both calls, matching the order in
        // the expected log lines.
        var log = Log(() => { rooms.StartedRoomTransition(2, 1); rooms.FinishedRoomTransition(3, 2); });
        Assert.Contains("Started Room Transition - Current Room:2 - Previous Room:1", log);
        Assert.Contains("Finished Room Transition - Current Room:3 - Previous Room:2", log);
    }
}
