using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// the game's statics (Game.Instance, the scene) are one per process: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as host/ does, in a data folder of its own, and plays typed lines.
/// </summary>
public class Play : IDisposable
{
    public readonly HostSession Session = new HostSession();
    /// <summary>
    /// A new folder for each instance keeps one test's saves out of another's.
    /// </summary>
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "hoteltest-" + Guid.NewGuid().ToString("N"));

    public Play(int seed = 1)
    {
        // This is set before Start so the session reads and writes only under DataPath.
        Environment.SetEnvironmentVariable("HOTEL_DATA", DataPath);
        UnityEngine.Random.InitState(seed);
        Session.Start();
    }

    // runs the lines and returns the screen after the last; a script exception, or a line that the host could not
    // carry out ("! no such object", "! not shown", ...), fails the test
    public string Run(params string[] lines)
    {
        // With no lines the result is empty.
        string screen = string.Empty;
        foreach (string line in lines)
        {
            screen = Session.Run(line);
            Assert.DoesNotContain("[exception]", screen);
            // The host reports lines it could not carry out on a line starting with "! ".
            Assert.DoesNotContain("\n! ", screen);
        }
        return screen;
    }

    public string NewGame(string name = "测试")
    {
        return Run("click MainUI Begin", "type Game/inputUI/plane/inputNode/InputField " + name,
            "click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
    }

    // Lets days pass up to the given day: runs the days, pays each month-end and answers each pop-up with the
    // first of its buttons that closes it (else its close button, which calls BtnClickEvent -1: ZiChanUI reads -1 as the close). `eachDay` may act once a day.
    public void PlayTo(int day, Action eachDay = null)
    {
        int lastDay = 0;
        // Allows 20 rounds per day; if the day stops advancing, the test fails with the current
        // screen.
        for (int guard = 0; Game.GameDataManager.Day < day; guard++)
        {
            Assert.True(guard < day * 20, "the days stopped at " + Game.GameDataManager.Day + "\n" + Session.Screen());
            Run("frames 10");
            if (Game.Instance.PayOffbox.IsShowIng())
            {
                // Button 1 pays the month-end.
                Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1");
                Assert.False(Game.Instance.PayOffbox.IsShowIng(), "the month-end could not be paid\n" + Session.Screen());
            }
            AnswerPopBox();
            // lastDay makes eachDay run once per day. Pop-ups that eachDay opens are answered
            // straight away.
            if (eachDay != null && lastDay != Game.GameDataManager.Day)
            {
                lastDay = Game.GameDataManager.Day;
                eachDay();
                AnswerPopBox();
            }
            // While paused no day passes, so RunClick resumes play.
            if (Game.TurnBased.IsPause)
            {
                Run("click Game/funcUI/ui/content/run RunClick");
            }
        }
    }

    // starts the headhunter channel (it costs nothing until a hire) and goes back to the hotel screen
    public void StartHeadhunter()
    {
        Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI ZhaoPinFunClick 2",
            "click Game/popBox/plane/btnlist/0 BtnClickEvent 0", "click Game/zhaoPingUI BackClick");
    }

    // PlayTo, hiring all the candidates shown on each fifth day
    public void PlayToHiring(int day)
    {
        PlayTo(day, delegate ()
        {
            List<CellDataInfo> list;
            Game.GameDataManager.GetZhaoPingList(out list);
            // Hires only on every fifth day, and only when candidates are shown.
            if (Game.GameDataManager.Day % 5 == 0 && 0 < list.Count)
            {
                Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI OneZhaoPing",
                    "click Game/popBox/plane/btnlist/0 BtnClickEvent 0", "click Game/zhaoPingUI BackClick");
            }
        });
    }

    public void AnswerPopBox()
    {
        for (int i = 0; Game.Instance.PopBox.IsShowIng(); i++)
        {
            Assert.True(i < 20, "a pop-up stays\n" + Session.Screen());
            // Tries buttons 0, 1 and 2, then the close button, which sends -1. Twenty tries gives
            // five rounds.
            string button = i % 4 < 3 ? "plane/btnlist/" + (i % 4) : "closebtn";
            // Hidden buttons are skipped, since clicking one fails Run.
            if (Session.Resolve("Game/popBox/" + button).activeInHierarchy)
            {
                Run("click Game/popBox/" + button + " BtnClickEvent " + (i % 4 < 3 ? i % 4 : -1));
            }
            // A button may open the people list, which is left here so the loop can go on.
            if (Game.Instance.PeopleListUI.gameObject.activeSelf)
            {
                Run("click Game/peopleListUI BackClick");
            }
        }
    }

    public void Dispose()
    {
        // Clears the per-process statics for the next test before its data folder is removed.
        Engine.Reset();
        Environment.SetEnvironmentVariable("HOTEL_DATA", null);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
