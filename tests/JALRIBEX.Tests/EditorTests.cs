/*
 * xUnit tests that show a MainForm and reach its private controls and event handlers by
 * reflection. They check file drag-and-drop, saving, the window title, the edit menu, find,
 * replace, go-to-line and the suggestion list. Field reads a private instance field, and Click
 * invokes a private handler with a null sender and empty EventArgs; FlowchartTests reuses Field.
 * Each test gets a new form, disposed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoComplete;
using JALRIBEX.Properties;
using Xunit;

public class EditorTests : IDisposable
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly MainForm form = new MainForm();
    readonly RichTextBox editor;

    public EditorTests()
    {
        // The form is shown before each test so its controls are created and visible.
        form.Show();
        editor = Field<RichTextBox>(form, "editor");
    }

    public void Dispose()
    {
        form.Dispose();
    }

    internal static T Field<T>(object owner, string name)
    {
        // A missing field makes GetField return null, so the call throws and the test fails.
        return (T)owner.GetType().GetField(name, Private).GetValue(owner);
    }

    internal static void Click(object owner, string handler)
    {
        owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { null, EventArgs.Empty });
    }

    static DragEventArgs Drop(string path)
    {
        // Wraps one file path as FileDrop data, with All as the allowed effect and None as the
        // starting effect.
        return new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
    }

    [Fact]
    public void StartShowsTheToolbarImagesAndTheVersionTitle()
    {
        Assert.NotNull(Field<ToolStripButton>(form, "toolNew").Image);
        Assert.False(string.IsNullOrEmpty(Resources.Version));
        // With no file open, the title is the version text followed by 1.0.0.
        Assert.Equal(Resources.Version + "1.0.0", form.Text);
    }

    [Fact]
    public void DroppedFileIsOpenedSavedAndClearedByNew()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".SARAP");
        File.WriteAllText(path, "・出力(1)");
        // A .txt path is refused and leaves Effect at None, while the .SARAP path gets All.
        DragEventArgs enter = Drop(Path.ChangeExtension(path, ".txt"));
        form.OnDragEnterFile(null, enter);
        Assert.Equal(DragDropEffects.None, enter.Effect);
        enter = Drop(path);
        form.OnDragEnterFile(null, enter);
        Assert.Equal(DragDropEffects.All, enter.Effect);

        form.OnDragDropFile(null, Drop(path));
        Assert.Equal("・出力(1)", editor.Text);
        // Typing at the end sets Modified, and saving clears it.
        editor.Select(editor.TextLength, 0);
        editor.SelectedText = "\n・出力(2)";
        Assert.True(editor.Modified);
        Click(form, "menuFileSave_Click");
        Assert.False(editor.Modified);
        // Line ends are normalised because the saved file may use CRLF.
        Assert.Equal("・出力(1)\n・出力(2)", File.ReadAllText(path).Replace("\r\n", "\n").TrimEnd('\n'));
        Click(form, "editor_ModifiedChanged");
        // After a save, the title is the file name followed by the version text.
        Assert.Equal(Path.GetFileName(path) + Resources.Version + "1.0.0", form.Text);

        Click(form, "menuFileNew_Click");
        Assert.Equal("", editor.Text);
        Assert.Equal(Resources.Version + "1.0.0", form.Text);
        // After New, with nothing modified, Close leaves the form hidden.
        form.Close();
        Assert.False(form.Visible);
        File.Delete(path);
    }

    [Fact]
    public void ReadOnlyFileIsMarkedInTheTitleAndOffersSaveAs()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".SARAP");
        File.WriteAllText(path, "・出力(1)");
        File.SetAttributes(path, FileAttributes.ReadOnly);
        form.OnDragDropFile(null, Drop(path));
        Click(form, "editor_ModifiedChanged");
        // A read-only file puts the read-only text at the end of the title and swaps Save for Save
        // As.
        Assert.EndsWith(Resources.ReadOnly, form.Text);
        Assert.True(Field<ToolStripButton>(form, "toolSaveAs").Visible);
        Assert.False(Field<ToolStripButton>(form, "toolSave").Visible);
        // The attribute is cleared first because File.Delete refuses a read-only file.
        File.SetAttributes(path, FileAttributes.Normal);
        File.Delete(path);
    }

    [Fact]
    public void EditMenuUndoesRedoesCutsCopiesPastesDeletesAndSelectsAll()
    {
        // Deleting b from abc leaves ac, and cutting a leaves c. The cut replaces the earlier copy
        // on the clipboard, so pasting restores ac.
        editor.SelectedText = "abc";
        Click(form, "menuEditUndo_Click");
        Assert.Equal("", editor.Text);
        Click(form, "menuEditRedo_Click");
        Assert.Equal("abc", editor.Text);
        Click(form, "menuEditSelectAll_Click");
        Assert.Equal(3, editor.SelectionLength);
        Click(form, "menuEditCopy_Click");
        editor.Select(1, 1);
        Click(form, "menuEditDelete_Click");
        Assert.Equal("ac", editor.Text);
        editor.Select(0, 1);
        Click(form, "menuEditCut_Click");
        Assert.Equal("c", editor.Text);
        Click(form, "menuEditPaste_Click");
        Assert.Equal("ac", editor.Text);
        Click(form, "menuEditSelectAll_Click");
        Click(form, "menuEditDelete_Click");
        Assert.Equal("", editor.Text);
    }

    [Fact]
    public void FindTakesTheSelectionAndFindNextMovesOn()
    {
        // Find takes the selected ab at 0, and Find Next moves to the match at 6. Searching up
        // from the caret at 12 finds the one at 6 again.
        editor.Text = "ab cd ab cd ab";
        editor.Select(0, 2);
        Click(form, "menuEditFind_Click");
        FindForm find = Field<FindForm>(form, "SearchForm");
        Assert.Equal("ab", find.SearchKey);
        Click(form, "menuEditFindNext_Click");
        Assert.Equal(6, editor.SelectionStart);
        Field<RadioButton>(find, "upRadioButton").Checked = true;
        editor.Select(12, 0);
        Click(find, "findButton_Click");
        Assert.Equal(6, editor.SelectionStart);
        find.Hide();
    }

    [Fact]
    public void ReplaceReplacesTheMatchAndSelectsTheNext()
    {
        // Replacing from the caret turns the first ab into X and selects the next match, which in
        // X cd ab starts at 5.
        editor.Text = "ab cd ab";
        editor.Select(0, 0);
        ReplaceForm replace = Field<ReplaceForm>(form, "ReplaceForm");
        replace.SearchKey = "ab";
        Field<TextBox>(replace, "replaceTextBox").Text = "X";
        Click(replace, "replaceButton_Click");
        Assert.Equal("X cd ab", editor.Text);
        Assert.Equal(5, editor.SelectionStart);
        Assert.Equal("ab", editor.SelectedText);

        // The match ignores case here: AB is found after the first replacement, giving X X ab.
        editor.Text = "ab AB ab";
        editor.Select(0, 0);
        Click(replace, "replaceButton_Click");
        Click(replace, "replaceButton_Click");
        Assert.Equal("X X ab", editor.Text);

        // Replacing a with aa while searching up must not match the inserted text again, giving aa
        // b aa.
        editor.Text = "a b a";
        replace.SearchKey = "a";
        Field<TextBox>(replace, "replaceTextBox").Text = "aa";
        Field<RadioButton>(replace, "upRadioButton").Checked = true;
        // Replace All shows a modal box; the timer closes every modal form so the call can return.
        Timer answer = new Timer { Interval = 50 };
        answer.Tick += (sender, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToArray()) box.Close(); };
        answer.Start();
        Click(replace, "replaceAllButton_Click");
        answer.Dispose();
        Assert.Equal("aa b aa", editor.Text);
    }

    [Fact]
    public void GoToLineSelectsTheLine()
    {
        editor.Text = "one\ntwo\nthree";
        editor.Select(0, 0);
        Click(form, "menuEditGoTo_Click");
        // The dialog stays open after the click, so it is taken from the open forms.
        GoToLineForm goTo = Application.OpenForms.OfType<GoToLineForm>().Last();
        Field<NumericUpDown>(goTo, "lineNumericUpDown").Value = 2;
        Click(goTo, "selectButton_Click");
        Assert.Equal("two", editor.SelectedText);

        editor.Text = new string('a', 300) + "\ntwo";
        Click(goTo, "selectButton_Click");
        Assert.Equal("two", editor.SelectedText);
        editor.Text = "";
        Field<NumericUpDown>(goTo, "lineNumericUpDown").Value = 1;
        Click(goTo, "selectButton_Click");
        Assert.Equal(0, editor.SelectionLength);
        goTo.Close();
    }

    [Fact]
    public void SuggestionListOpensAfterAControlKeyAndTypingGoesOnBelowALongLine()
    {
        // OnKeyDown and OnKeyPress are invoked directly to imitate typing Ctrl+S, with its control
        // character, followed by a.
        MethodInfo keyDown = typeof(SuggestionTextBox).GetMethod("OnKeyDown", Private), keyPress = typeof(SuggestionTextBox).GetMethod("OnKeyPress", Private);
        keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Control | Keys.S) });
        keyPress.Invoke(editor, new object[] { new KeyPressEventArgs('\x13') });
        keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.A) });
        keyPress.Invoke(editor, new object[] { new KeyPressEventArgs('a') });
        // The list box in field lista must be visible after this key sequence.
        Assert.True(Field<ListBox>(editor, "lista").Visible);

        // Typing b on a line below a 300-character line must not throw; no assertion follows.
        editor.Text = new string('a', 300) + "\nb";
        editor.Select(editor.TextLength, 0);
        keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.B) });
        keyPress.Invoke(editor, new object[] { new KeyPressEventArgs('b') });
    }
}
