/*
 * Tests the gunner level's object placement and mission win, animations driven by frame time, and
 * audio preloading. Each test builds its objects by hand and moves time with Host frames.
 * buildGunnerScene fills the presets field, which the two placement tests then drive through
 * createPresets, onDestroyPreset, clearAll and reset.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GunnerLevelTests : GameTest
{
    /// <summary>
    /// Set by buildGunnerScene and read by the placement tests that follow it.
    /// </summary>
    private PresetObjectController presets;

    /// <summary>
    /// A gunner scene: the camera at the origin looking along z, and for each kind of object
    /// positions in front of it and one behind it, where the gun cannot turn.
    /// </summary>
    private void buildGunnerScene(int[] frontPositions)
    {
        GameController.init();
        // Prefabs and preset kinds are built under this inactive object, so each kind only becomes
        // active in the hierarchy once it is unparented with its type and positions already
        // filled.
        GameObject loading = new GameObject("loading");
        loading.SetActive(false);
        new GameObject("camera").AddComponent<CameraController>();
        new GameObject("task").AddComponent<TaskSystem>();
        FactoryController factory = new GameObject("factory").AddComponent<FactoryController>();
        // One prefab per ObjectType value 0 to 2, named after that value.
        factory.prefabs = new GameObject[3];
        presets = new GameObject("presets").AddComponent<PresetObjectController>();
        presets.presetList = new PresetObjects[3];
        for (int type = 0; type < 3; type++)
        {
            factory.prefabs[type] = new GameObject(((ObjectType) type).ToString());
            factory.prefabs[type].transform.parent = loading.transform;
            GameObject kind = new GameObject("kind" + type);
            kind.transform.parent = loading.transform;
            PresetObjects preset = kind.AddComponent<PresetObjects>();
            preset.type = (ObjectType) type;
            // Position 0 sits behind the camera at z = -20 and the rest in front at z = 20, e.g.
            // type 2 with 2 front positions gets x = 20, 21, 22 at z = -20, 20, 20.
            preset.positions = new Transform[frontPositions[type] + 1];
            for (int i = 0; i < preset.positions.Length; i++)
            {
                preset.positions[i] = new GameObject("pos").transform;
                preset.positions[i].parent = kind.transform;
                preset.positions[i].position = new Vector3(type * 10 + i, 0f, i == 0 ? -20f : 20f);
            }
            presets.presetList[type] = preset;
            kind.transform.parent = null;
        }
    }

    /// <summary>
    /// Counts active objects placed under the positions; GetComponentsInChildren also returns the
    /// position's own transform, hence the -1 per position.
    /// </summary>
    private static int placedCount(PresetObjects preset)
    {
        int placed = 0;
        foreach (Transform pos in preset.positions)
        {
            placed += pos.gameObject.GetComponentsInChildren<Transform>(false).Length - 1;
        }
        return placed;
    }

    [Fact]
    public void PresetsArePlacedWhereTheGunCanAimAndClearingEveryKindWinsTheMission()
    {
        buildGunnerScene(new[] { 4, 1, 2 });
        // With 4, 1 and 2 front positions, asking for 3, 5 and 0 is expected to place 3, then 1
        // (capped at the single front slot), then none.
        presets.createPresets(new[] { 3, 5, 0 });
        PresetObjects zombies = presets.presetList[0];
        Assert.Equal(new[] { 3, 1, 0 }, new[] { zombies.currentRemainCount, presets.presetList[1].currentRemainCount, placedCount(presets.presetList[2]) });
        Assert.Equal(3, placedCount(zombies));
        // Slot 0 is the one behind the camera, so it stays unused.
        Assert.False(zombies.isPosUsingList[0]);

        // Destroying the boss and two of three zombies leaves the mission locked; only the last
        // zombie unlocks mission 1 and gives mission 0 three stars.
        presets.onDestroyPreset(ObjectType.BOSS);
        presets.onDestroyPreset(ObjectType.ZOMBIE);
        presets.onDestroyPreset(ObjectType.ZOMBIE);
        Assert.Equal(0, GameData.unlockedMission);
        presets.onDestroyPreset(ObjectType.ZOMBIE);
        Assert.Equal(1, GameData.unlockedMission);
        Assert.Equal(3, GameData.missionStarList[0]);

        // clearAll removes every placed zombie, and reset places the same 3 again with the
        // remaining count restored.
        presets.clearAll();
        Assert.Equal(0, placedCount(zombies));
        presets.reset();
        Assert.Equal(3, placedCount(zombies));
        Assert.Equal(3, zombies.currentRemainCount);
    }

    [Fact]
    public void DefaultCountsFillOnlyTheFreePositionsThatTheGunCanAimAt()
    {
        buildGunnerScene(new[] { 20, 3, 8 });
        // With null counts the test accepts ranges: 12 to 17 of 20 zombie slots, exactly 1 of 3
        // for kind 1, 3 to 5 of 8 for kind 2.
        presets.createPresets(null);
        Assert.InRange(presets.presetList[0].currentRemainCount, 12, 17);
        Assert.Equal(1, presets.presetList[1].currentRemainCount);
        Assert.InRange(presets.presetList[2].currentRemainCount, 3, 5);
        presets.presetList[0].reset();
        // Asking for 30 after reset is capped at the 20 front positions.
        presets.presetList[0].createPresets(30);
        Assert.Equal(20, presets.presetList[0].currentRemainCount);
    }

    [Fact]
    public void PausedAnimationsPlayByRealTime()
    {
        PlayAnimationWhenPause player = new GameObject("player").AddComponent<PlayAnimationWhenPause>();
        AnimationState once = new AnimationState();
        once.length = 1f;
        once.wrapMode = WrapMode.Once;
        AnimationState loop = new AnimationState();
        loop.length = 1f;
        loop.wrapMode = WrapMode.Loop;
        int ended = 0;
        player.playAnimation(once, delegate(AnimationState anim) { ended++; });
        player.playAnimation(loop);
        // A single 0.5 s frame advances the one-shot clip halfway, still enabled.
        Host.RunFrame(0.5f);
        Assert.Equal(0.5f, once.time);
        Assert.True(once.enabled);
        // Ten 0.1 s frames finish the one-shot clip: its callback fires once, time and weight go
        // back to 0 and it is disabled, while the loop passes 1.4 s (0.5 + 1.0).
        wait(1f);
        Assert.Equal(1, ended);
        Assert.Equal(new[] { 0f, 0f }, new[] { once.time, once.weight });
        Assert.False(once.enabled);
        Assert.True(loop.enabled && loop.time > 1.4f);
        // Stopping rewinds the loop to 0 and disables it.
        player.stopAnimation(loop);
        Assert.Equal(0f, loop.time);
        Assert.False(loop.enabled);
    }

    [Fact]
    public void AudioIsPreloadedOnceAndASecondPreloaderGoesAway()
    {
        AudioClip clip = new AudioClip();
        clip.name = "shot";
        Host.AddResource("Audio/shot", clip);
        PreLoadAudio first = new GameObject("audio").AddComponent<PreLoadAudio>();
        // "Audio/none" has no registered resource, so it should only be logged.
        first.audioNames = new[] { "Audio/shot", "Audio/none" };
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to check the log, and restored before the asserts so a
        // failing one leaves Console unredirected.
        Console.SetOut(log);
        Host.RunFrame(0.02f);
        new GameObject("audio2").AddComponent<PreLoadAudio>().audioNames = new[] { "Audio/shot" };
        Host.RunFrame(0.02f);
        Console.SetOut(console);
        // Expected result: one AudioSource named after the clip, and the second preloader's object
        // destroyed.
        AudioSource[] sources = first.gameObject.GetComponentsInChildren<AudioSource>(true);
        Assert.Single(sources);
        Assert.Equal(clip, sources[0].clip);
        Assert.Equal("shot", sources[0].name);
        Assert.Contains("null audio:Audio/none", log.ToString());
        Assert.Null(GameObject.Find("audio2"));
    }
}
