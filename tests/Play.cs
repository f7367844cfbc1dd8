using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the example with its own save folder, typed commands and what the screen printed.</summary>
public class Play
{
    public readonly List<string> Lines = new List<string>();
    public readonly Host Host;

    public Play(string saveFolder = null)
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saveFolder ?? Directory.CreateTempSubdirectory().FullName);
        Host = new Host(Lines.Add);
    }

    /// <summary>A new game, past the title and the opening, just arrived in Main.</summary>
    public static Play NewGame(string saveFolder = null)
    {
        return new Play(saveFolder).Do("wait 4", "key Return", "key Space");
    }

    public Play Do(params string[] commands)
    {
        foreach (var c in commands) Host.Do(c);
        return this;
    }

    public bool Saw(string text) { return Lines.Any(l => l.Contains(text)); }
    public int Count(string text) { return Lines.Count(l => l.Contains(text)); }

    /// <summary>Opens the menu, clicks the item's icon and answers the dialog.</summary>
    public Play Use(string item, string answer = "BtnOK")
    {
        if (Object.FindObjectOfType<MenuPanel>() == null) Do("key Escape");
        return Do("click ItemIcon" + item, "click " + answer);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static Transform Player { get { return Object.FindObjectOfType<CharacterController>().transform; } }

    public static StoredUser Save { get { return UserData.Instance.SaveData; } }
}
