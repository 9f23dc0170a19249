/*
 * Tests Scroll_Menu on its own: a MonoBehaviour draws the menu and reads input on every OnGUI,
 * while Play runs a short command script through Player with a bare camera. The results come back
 * through static fields that are set before each Play.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ScrollMenuTests
{
    /// <summary>
    /// Static fields let the test hand the menu to the engine-created component and read back the
    /// last index that readMouse returned. A negative return means nothing was picked.
    /// </summary>
    class ListHost : MonoBehaviour
    {
        public static Scroll_Menu menu;
        public static int picked = -1;

        void OnGUI()
        {
            menu.Draw();
            int i = menu.readMouse();
            if (i >= 0) picked = i;
        }
    }

    static XmlDocument Saves(int count)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<saves></saves>");
        for (int i = 0; i < count; i++)
        {
            XmlElement e = doc.CreateElement("save");
            e.SetAttribute("Name", "S" + i);
            e.SetAttribute("Icon", "DS_HUD_TrackButton-01");
            doc.DocumentElement.AppendChild(e);
        }
        return doc;
    }

    static void Play(string commands)
    {
        TextWriter console = Console.Out;
        // Console output is discarded during the run and then restored, so engine output does not
        // mix with the test's own.
        Console.SetOut(TextWriter.Null);
        Player.Run(level =>
        {
            GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioSource>();
            new GameObject("List").AddComponent<ListHost>();
        }, new StringReader(commands));
        Console.SetOut(console);
    }

    [Fact]
    public void TapPicksTheItemUnderTheFingerAfterScrolling()
    {
        // Horizontal list at x 50, items 100 px with a 10 px gap; scrolled by one item, a tap at 275 is item 3.
        ListHost.menu = new Scroll_Menu(50, 100, 300, 100, true, false, true);
        ListHost.menu.setXmlFile(Saves(6), "//save");
        ListHost.menu.goForward();
        ListHost.picked = -1;
        Play("tap 275 150\n");
        Assert.Equal(3, ListHost.picked);
        Assert.Equal(3, ListHost.menu.getSelected());
    }

    [Fact]
    public void DragScrollsWithoutPickingAndStopsAtTheEnds()
    {
        ListHost.menu = new Scroll_Menu(50, 100, 300, 100, true, false, true);
        ListHost.menu.setXmlFile(Saves(6), "//save");
        ListHost.picked = -1;
        Play("press 300 150\nmove -150 150 0.5\nrelease\nwait 1\n");
        Assert.Equal(-1, ListHost.picked);
        // The drag goes 450 px left, but the offset stops at the far end: six items of 110 px give
        // 660, minus the 300 px width, so -360.
        Assert.Equal(-6 * 110 + 300, ListHost.menu.itemOffset);
    }
}
