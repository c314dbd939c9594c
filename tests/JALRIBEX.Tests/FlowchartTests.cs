/*
 * xUnit tests for ScriptDocument parsing and drawing and for CanvasForm.RunCommand. They inspect
 * the row kinds and values in its private entries table and sample pixels of the rendered bitmap.
 * Parse ignores the size and message callbacks, and Dark counts a pixel as drawn when its
 * brightness is below one half.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using AutoComplete;
using Xunit;

public class FlowchartTests
{
    static bool Dark(Bitmap image, int x, int y)
    {
        return image.GetPixel(x, y).GetBrightness() < 0.5;
    }

    static ScriptDocument Parse(string text)
    {
        ScriptDocument document = new ScriptDocument();
        document.Parse(text, (width, height) => { }, message => { });
        return document;
    }

    static DataTable Entries(ScriptDocument document)
    {
        return EditorTests.Field<DataTable>(document, "entries");
    }

    static ScriptDocument.RowKind[] Kinds(DataTable entries)
    {
        // The second column of each row holds the RowKind.
        return entries.Rows.Cast<DataRow>().Select(row => (ScriptDocument.RowKind)row[1]).ToArray();
    }

    [Fact]
    public void RunCommandDrawsTheWholeExample()
    {
        CanvasForm canvas = new CanvasForm();
        List<string> log = new List<string>();
        canvas.RunCommand(File.ReadAllText("flowchart.SARAP"), log.Add);
        Bitmap image = EditorTests.Field<Bitmap>(canvas, "image");
        Assert.Same(image, EditorTests.Field<System.Windows.Forms.PictureBox>(canvas, "pictureBox1").Image);
        // Positions step 135 pixels across and 60 down, so the image must span five horizontal
        // steps plus 120 pixels and fifteen vertical steps.
        Assert.True(image.Width >= 135 * 5 + 120 && image.Height >= 60 * 15);
        Assert.True(Dark(image, 60, 60));              // 手続きの開始
        Assert.True(Dark(image, 0, 60 * 5 + 21));      // 判断
        Assert.True(Dark(image, 135 * 1 + 60, 60 * 6)); // 偽の枝
        Assert.True(Dark(image, 60, 60 * 14 + 42));    // 終わり
        Assert.True(Dark(image, 135 * 5 + 60, 60));    // 右の二つ目の手続き
        canvas.Dispose();
    }

    [Fact]
    public void DecisionInsideTheTrueBranchWidensItsParent()
    {
        ScriptDocument document = Parse("◊扏粙嘏̡p\n△a＝1\n△b＝1\nヺb↑0\n▽\n▽");
        // The nested decision must make the third column of the selected row 3, and FindEntryIndex
        // must map 3 to 2.
        Assert.Equal(3, (int)Entries(document).Select("[HŪɬͤ] = 2")[0][2]);
        Assert.Equal(2, document.FindEntryIndex(3));
    }

    [Fact]
    public void ShorterElseBranchGetsFillerRows()
    {
        // One else row against two true rows must yield exactly one Mark row, with Span scope.
        DataRow[] fillers = Entries(Parse("◊扏粙嘏̡p\n△a＝1\nヺa↑1\nヺa↑2\n◆\nヺa↑3\n▽")).Select("[Qūɨͧѯ] = " + (int)ScriptDocument.RowKind.Mark);
        Assert.Single(fillers);
        Assert.Equal(ScriptDocument.Scope.Span, (ScriptDocument.Scope)fillers[0][3]);
    }

    [Fact]
    public void KeywordRowIsTheEndOfItsProcedure()
    {
        Bitmap image = new Bitmap(400, 400);
        Parse("◊扏粙嘏̡p\nヺ凹勡ȩxx\n◊閦摳嘏̡q\nヺc↑1").Draw(image, message => { });
        Assert.False(Dark(image, 30, 60 * 3));      // キーワードの後に終わりを重ねない
        Assert.True(Dark(image, 30, 60 * 6));       // 続けて描いた二つ目の手続きの終わり
    }

    [Fact]
    public void LoopAndSecondProcedure()
    {
        ScriptDocument document = Parse("◊扏粙嘏̡p\n□a＜10\nヺa↑a＋1\n■\n◊閦摳嘏̡q\nヺc↑1");
        DataTable entries = Entries(document);
        // One loop followed by a second procedure yields these seven kinds, and the fifth row's
        // sixth column holds the second procedure's name, q.
        Assert.Equal(new[] { ScriptDocument.RowKind.Text, ScriptDocument.RowKind.Link, ScriptDocument.RowKind.Open, ScriptDocument.RowKind.Tag,
            ScriptDocument.RowKind.Text, ScriptDocument.RowKind.Open, ScriptDocument.RowKind.Blank }, Kinds(entries));
        Assert.Equal("q", entries.Rows[4][5]);
        Bitmap image = new Bitmap(400, 400);
        document.Draw(image, message => { });
        Assert.True(Dark(image, 60, 60 * 2));        // 繰返しの始め
        Assert.True(Dark(image, 60, 60 * 4));        // 繰返しの終わり
        Assert.True(Dark(image, 135 + 60, 60));      // 右の二つ目の手続き
    }
}
