/*
 * Every test gets its own temporary save folder: the constructor points ES2 at it and initialises
 * ES2, and Dispose deletes it. RoundTrip first asserts that the name is not saved yet, so each
 * name can be round-tripped only once per test, and a leftover file would fail the test instead of
 * being read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Each saved type goes through the project's own serializers and comes back with every field in
// place. Distinct values in neighbouring fields catch a swapped write or read order.
public class SaveTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test's GUID gives it a folder of its
    /// own.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "es2-tests-" + Guid.NewGuid().ToString("N"));

    public SaveTests()
    {
        // Set before Init, so that ES2 starts up with this folder.
        Host.saveFolder = folder;
        ES2Init.Init();
    }

    public void Dispose()
    {
        // The folder may never have been created.
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    static T RoundTrip<T>(T value, string name)
    {
        Assert.False(ES2.Exists(name));
        ES2.Save(value, name);
        Assert.True(ES2.Exists(name));
        return ES2.Load<T>(name);
    }

    [Fact]
    public void GameStatesRoundTrip()
    {
        PlayerState p = RoundTrip(new PlayerState { money = 1234, highscore = 98765, tutorialFinished = true }, "pSt.hurr");
        Assert.Equal((1234, 98765, true), (p.money, p.highscore, p.tutorialFinished));
        Assert.Equal(0.25f, RoundTrip(new GameSettings { gameVolume = 0.25f }, "gSettings.hurr").gameVolume);
        // ToBinary of a local time keeps its kind, so equal longs mean the exact time came back.
        long when = DateTime.Now.AddHours(5).ToBinary();
        GiftState g = RoundTrip(new GiftState { nextGift = when, giftNumber = 7 }, "gSt.hurr");
        Assert.Equal((when, 7), (g.nextGift, g.giftNumber));
        Assert.Equal(when, RoundTrip(new AdState { nextGift = when }, "adsfnf.hueue").nextGift);
        SettingsData s = RoundTrip(new SettingsData { sound = 0.3f, music = 0.8f }, "cmkasmk.kek");
        Assert.Equal((0.3f, 0.8f), (s.sound, s.music));
    }

    [Fact]
    public void DictionariesRoundTrip()
    {
        ES2.Save(new Dictionary<WeaponType, WeaponState>
        {
            [WeaponType.duelingPistol] = new WeaponState { level = 3, selected = true },
            [WeaponType.donuteer] = new WeaponState { level = 5, selected = false },
        }, "wnDic");
        Dictionary<WeaponType, WeaponState> w = ES2.LoadDictionary<WeaponType, WeaponState>("wnDic");
        Assert.Equal(2, w.Count);
        Assert.Equal((3, true), (w[WeaponType.duelingPistol].level, w[WeaponType.duelingPistol].selected));
        Assert.Equal((5, false), (w[WeaponType.donuteer].level, w[WeaponType.donuteer].selected));

        ES2.Save(new Dictionary<SkinID, SkinState>
        {
            [SkinID.baronDeBasic] = new SkinState { unlocked = true, selected = false },
            [SkinID.chevalierChrome] = new SkinState { unlocked = false, selected = true },
        }, "ssDic");
        Dictionary<SkinID, SkinState> s = ES2.LoadDictionary<SkinID, SkinState>("ssDic");
        Assert.Equal(2, s.Count);
        Assert.Equal((true, false), (s[SkinID.baronDeBasic].unlocked, s[SkinID.baronDeBasic].selected));
        Assert.Equal((false, true), (s[SkinID.chevalierChrome].unlocked, s[SkinID.chevalierChrome].selected));
    }

    [Fact]
    public void AudioClipAndSpriteRoundTrip()
    {
        float[] samples = { 0f, 0.5f, -0.5f, 1f, -1f, 0.25f };
        // Three samples on each of two channels: six interleaved floats, matching the array above.
        AudioClip clip = AudioClip.Create("shot", 3, 2, 22050, false);
        clip.SetData(samples, 0);
        AudioClip c = RoundTrip(clip, "clip");
        Assert.Equal(("shot", 3, 2, 22050), (c.name, c.samples, c.channels, c.frequency));
        float[] back = new float[6];
        c.GetData(back, 0);
        Assert.Equal(samples, back);

        Texture2D tex = new Texture2D(4, 2);
        // Eight pixels for the 4 × 2 texture, with every channel different from its neighbours and
        // from the other pixels.
        Color32[] pixels = new Color32[8];
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = new Color32((byte)i, (byte)(10 + i), (byte)(20 + i), (byte)(250 - i));
        tex.SetPixels32(pixels);
        // Pivot (0.25, 0.5) at 2 pixels per unit: exact in floats, so the bounds must match exactly.
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, 4, 2), new Vector2(0.25f, 0.5f), 2f);
        sprite.name = "ship";
        Sprite r = RoundTrip(sprite, "sprite");
        Assert.Equal((4, 2), (r.texture.width, r.texture.height));
        Assert.Equal(pixels, r.texture.GetPixels32());
        // The rect and both bound values must come back exactly equal, not merely close.
        Assert.Equal(sprite.rect, r.rect);
        Assert.Equal("ship", r.name);
        Assert.Equal(sprite.bounds.center, r.bounds.center);
        Assert.Equal(sprite.bounds.extents, r.bounds.extents);
    }
}
