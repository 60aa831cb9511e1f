using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ObteVio;
using Xunit;
using static Acad;

public class PluginTests
{
    /// <summary>The centre of the host's panel at row i, column j.</summary>
    static string Centre(int i, int j) => new Point2d(
        j * (Host.Program.PanelWidth + Host.Program.Spacing) + Host.Program.PanelWidth / 2,
        -i * (Host.Program.PanelHeight + Host.Program.Spacing) + Host.Program.PanelHeight / 2).ToString();

    static void AddLayer(Database db, string name, bool frozen = false, bool off = false)
    {
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = name, IsFrozen = frozen, IsOff = off });
        }
    }

    static void Solve(StringPlacementForm form, string wanted)
    {
        Type(form, "mSequencesTextBox", wanted);
        Click(form, "button1");
    }

    /// <summary>Fills the string settings: layer, width, tag height, job, inverter, MPPTs, strings per MPPT, letter.</summary>
    static void Settings(StringPlacementForm form, params string[] values)
    {
        string[] names = { "mLayersComboBox", "mStringWidthTextBox", "mTextHeightTextBox", "mJobNumberTextBox", "mInvertorNumberTextBox", "nNumMPPTsTextBox", "mNumStringsPerMPPTTextBox", "mMPPTLetterTextBox" };
        for (int k = 0; k < values.Length; k++)
        {
            Type(form, names[k], values[k]);
        }
    }

    [Fact]
    public void StringPlacementOpensTheDialogOnThePanelsOfTheMatrixFile()
    {
        Database db = Open(StringerTests.Matrix(20, "1111", "1101"));
        AddLayer(db, "Strings");
        AddLayer(db, "Frozen", frozen: true);
        AddLayer(db, "Off", off: true);

        Command("matrix.json", form =>
        {
            Assert.Equal("40.0000", Get<TextBox>(form, "mPanelWidthTextBox").Text);
            Assert.Equal("70.0000", Get<TextBox>(form, "mPanelHeightTextBox").Text);
            Assert.Equal(new[] { "0", "Strings" }, Get<ComboBox>(form, "mLayersComboBox").Items.Cast<string>());
            Assert.False(Get<GroupBox>(form, "mSettingsGroupBox").Enabled);
        });
        Assert.Contains("Panel matrix file:", CommandLine);
    }

    [Fact]
    public void StringPlacementReportsAMatrixFileItCannotRead()
    {
        Open(StringerTests.Matrix(20, "11"));
        Command("missing.json", form => throw new Exception("no dialog expected"));
        Assert.Contains("Exception in STRINGPLACEMENT", CommandLine);
    }

    [Fact]
    public void RunSolverShowsTheSolvedLengthsAndEnablesTheSettings()
    {
        Open(StringerTests.Matrix(20, "1111", "1111", "1110"));
        Command("matrix.json", form =>
        {
            Solve(form, "4");
            Assert.Equal(new[] { 3, 4, 4 }, Get<TextBox>(form, "mSequencesTextBox").Text.Split(',').Select(int.Parse).OrderBy(n => n));
            Assert.True(Get<GroupBox>(form, "mSettingsGroupBox").Enabled);
        });
        Assert.Empty(Messages);
    }

    [Fact]
    public void RunSolverReportsASolverFailure()
    {
        Open(StringerTests.Matrix(20, "1111", "1111"));
        Command("matrix.json", form =>
        {
            Solve(form, "0");
            Assert.False(Get<GroupBox>(form, "mSettingsGroupBox").Enabled);
        });
        Assert.StartsWith("Exception in LEAFCode", Assert.Single(Messages));
    }

    [Fact]
    public void AddStringsDrawsEachStringThroughThePanelCentresAndReplacesThemWhenAddedAgain()
    {
        Database db = Open(StringerTests.Matrix(20, "1111", "1111"));
        Command("matrix.json", form =>
        {
            Solve(form, "4");
            Settings(form, "Strings", "2", "5", "7", "3", "1", "1", "a");
            Click(form, "mOkButton");
            Click(form, "mOkButton");
        });

        Assert.Empty(Messages);
        List<Entity> strings = ModelSpace(db).Skip(8).ToList();
        Assert.Equal(8, strings.Count);
        Assert.All(strings, e => Assert.Equal("Strings", LayerOf(db, e)));
        var lines = strings.OfType<Polyline>().ToList();
        Assert.Equal(2, lines.Count);
        // One string per MPPT and one MPPT: each string starts the next inverter
        Assert.Equal(new[] { "7/3a}", "8/4a}" }, strings.OfType<MText>().Select(t => t.Contents.Substring(t.Contents.Length - 5)));
        var blocks = strings.OfType<BlockReference>().Select(b => new Point2d(b.Position.X, b.Position.Y)).ToList();
        // Start marker on the last panel of each string, end box on its first
        var centres = lines.SelectMany((l, n) => Enumerable.Range(1, l.NumberOfVertices - 1).Select(k => l.GetPoint2dAt(k)).Append(blocks[2 * n + 1])).Select(p => p.ToString());
        Assert.Equal(Enumerable.Range(0, 8).Select(k => Centre(k / 4, k % 4)).OrderBy(c => c), centres.OrderBy(c => c));
        Assert.Equal(lines.Select(l => l.GetPoint2dAt(l.NumberOfVertices - 1).ToString()), new[] { blocks[0], blocks[2] }.Select(p => p.ToString()));
        // The wire starts on the edge of the 50 x 16 end box
        Assert.All(lines.Select((l, n) => (l.GetPoint2dAt(0), blocks[2 * n + 1])), ends =>
            Assert.Equal(1.0, Math.Max(Math.Abs(ends.Item1.X - ends.Item2.X) / 25, Math.Abs(ends.Item1.Y - ends.Item2.Y) / 8), 6));
    }

    [Fact]
    public void AddStringsRefusesTheFirstBadFieldWithItsMessage()
    {
        Database db = Open(StringerTests.Matrix(20, "1111", "1111"));
        var expected = new[] { "Invalid Layer Name", "Invalid String Width", "Invalid Tag Height", "Invalid Job Number", "Invalid Inverter Number", "Invalid Num Mppt Number", "Invalid Number of strings/MPPT", "Invalid MPPT Letter" };
        Command("matrix.json", form =>
        {
            Solve(form, "4");
            string[] good = { "Strings", "2", "5", "1", "1", "2", "2", "a" };
            string[] bad = { "a<b", "0", "-1", "x", "0", "0", "y", "c" };
            for (int k = 0; k < good.Length; k++)
            {
                // Every field from k on is bad: only field k is reported
                Settings(form, good.Take(k).Concat(bad.Skip(k)).ToArray());
                Click(form, "mOkButton");
            }
        });

        Assert.Equal(expected, Messages.Select(m => m.Substring(0, m.IndexOf(':')).Trim()));
        Assert.Equal(8, ModelSpace(db).Count);
    }

    [Fact]
    public void ClearResetsTheNumbering()
    {
        Open(StringerTests.Matrix(20, "1111"));
        Command("matrix.json", form =>
        {
            Solve(form, "4");
            Settings(form, "0", "2", "5", "9", "4", "2", "2", "b");
            Click(form, "mClear");
            Assert.Equal(new[] { "1", "1", "a" }, new[] { "mJobNumberTextBox", "mInvertorNumberTextBox", "mMPPTLetterTextBox" }.Select(n => Get<TextBox>(form, n).Text));
        });
    }

    [Fact]
    public void CloseSavesTheSettingsThatTheNextOpenShows()
    {
        Database db = Open(StringerTests.Matrix(20, "1111", "1111"));
        AddLayer(db, "Strings");
        int width = 0;
        Command("matrix.json", form =>
        {
            Solve(form, "4");
            // Two strings on MPPT a of inverter 3: the next open goes on with MPPT b
            Settings(form, "Strings", "2.5", "6", "7", "3", "2", "2", "a");
            Click(form, "mOkButton");
            form.Width = width = form.Width + 40;
        });
        Command("matrix.json", form =>
        {
            Assert.Equal("Strings", Get<ComboBox>(form, "mLayersComboBox").Text);
            Assert.Equal("2.5000", Get<TextBox>(form, "mStringWidthTextBox").Text);
            Assert.Equal("6.0000", Get<TextBox>(form, "mTextHeightTextBox").Text);
            Assert.Equal(new[] { "9", "3", "b" }, new[] { "mJobNumberTextBox", "mInvertorNumberTextBox", "mMPPTLetterTextBox" }.Select(n => Get<TextBox>(form, n).Text));
            Assert.Equal(width, form.Width);
            // Past the last MPPT letter the next open starts the next inverter
            Solve(form, "4");
            Settings(form, "Strings", "2.5", "6", "9", "3", "2", "2", "b");
            Click(form, "mOkButton");
        });
        Command("matrix.json", form =>
            Assert.Equal(new[] { "11", "4", "a" }, new[] { "mJobNumberTextBox", "mInvertorNumberTextBox", "mMPPTLetterTextBox" }.Select(n => Get<TextBox>(form, n).Text)));
    }

    [Fact]
    public void WebsiteLinkOpensTheSiteInTheBrowser()
    {
        // Mono's shell looks the link up as a program on PATH: this one stands in for the browser
        string bin = Path.Combine(Folder, "bin");
        string browser = Path.Combine(bin, "https:", "www.obtevio.com");
        string opened = Path.Combine(Folder, "opened.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(browser));
        File.Delete(opened);
        File.WriteAllText(browser, $"#!/bin/sh\necho opened > {opened}\n");
        Process.Start("chmod", "+x " + browser).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            Open(StringerTests.Matrix(20, "11"));
            Command("matrix.json", form =>
            {
                LinkLabel link = form.mLinkLabel;
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
        for (int k = 0; k < 50 && !File.Exists(opened); k++)
        {
            System.Threading.Thread.Sleep(100);
        }
        Assert.True(File.Exists(opened));
    }
}
