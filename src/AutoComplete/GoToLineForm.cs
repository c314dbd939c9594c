/*
 * Shows a modeless dialog that selects a whole line of the RichTextBox passed in, chosen by a
 * 1-based line number. The constructor bounds the number by the box's line count, starts it at the
 * caret's line, and shows the form; the select button converts the number to a 0-based line index
 * and selects that line.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace AutoComplete
{
    /// -------------------------------------------------------------------
    /// <summary>
    /// 指定行の文字列選択画面の実装です。
    /// </summary>
    /// -------------------------------------------------------------------
    public class GoToLineForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 再利用可能なコンポーネントを格納します。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 行指定ラベル
        /// </summary>
        private System.Windows.Forms.Label lineLabel;
        /// <summary>
        /// 行指定フィールド
        /// </summary>
        private System.Windows.Forms.NumericUpDown lineNumericUpDown;
        /// <summary>
        /// 選択ボタン
        /// </summary>
        private System.Windows.Forms.Button selectButton;
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private System.Windows.Forms.Button closeButton;
        /// <summary>
        /// 検索対象TextBox
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox;
        /// <summary>
        /// リソースの破棄
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
        {
            // コンポーネントの初期化
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoToLineForm));
            this.lineLabel = new System.Windows.Forms.Label();
            this.lineNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.selectButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.lineNumericUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // label1
            //
            this.lineLabel.AutoSize = true;
            this.lineLabel.Location = new System.Drawing.Point(12, 14);
            this.lineLabel.Name = TextDecoder.kz("PE3a5BNhdf4vztOU");
            this.lineLabel.Size = new System.Drawing.Size(61, 12);
            this.lineLabel.TabIndex = 0;
            this.lineLabel.Text = TextDecoder.kz("bGbbSB0XNQHTGQG5");
            //
            // numericUpDown1
            //
            this.lineNumericUpDown.Location = new System.Drawing.Point(93, 12);
            this.lineNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.lineNumericUpDown.Name = TextDecoder.kz("XHJp9f7EO2YcqMiG");
            this.lineNumericUpDown.Size = new System.Drawing.Size(91, 19);
            this.lineNumericUpDown.TabIndex = 1;
            this.lineNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // button1
            //
            this.selectButton.Location = new System.Drawing.Point(12, 39);
            this.selectButton.Name = TextDecoder.kz("6CcQ0HPU70rG2KNG");
            this.selectButton.Size = new System.Drawing.Size(80, 27);
            this.selectButton.TabIndex = 2;
            this.selectButton.Text = TextDecoder.kz("DPWPY9T5CKlDvaZR");
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(selectButton_Click);
            //
            // button2
            //
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(107, 39);
            this.closeButton.Name = TextDecoder.kz("ELduwwRdnmqyLt9W");
            this.closeButton.Size = new System.Drawing.Size(80, 27);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = TextDecoder.kz("Kohl2keAZAgbyp6r");
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(closeButton_Click);
            //
            // RichTextBoxJumpLine
            //
            this.AcceptButton = this.selectButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(196, 78);
            this.ControlBox = false;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.lineNumericUpDown);
            this.Controls.Add(this.lineLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject(TextDecoder.kz("Uq6aIe6BH7vcNtip"));
            this.Name = TextDecoder.kz("B0fS3Mfxy4ipZ32A");
            this.Text = TextDecoder.kz("tWnAHVDXu4H0aKkH");
            ((System.ComponentModel.ISupportInitialize)(this.lineNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="richTextBox">テキストボックス</param>
        public GoToLineForm(System.Windows.Forms.RichTextBox richTextBox)
        {
            // This must run first, since the following lines use lineNumericUpDown, which it
            // creates.
            this.InitializeComponent();
            this.richTextBox = richTextBox;
            // Maximum is set before Value because NumericUpDown rejects a Value above Maximum. The
            // 0-based line of the last character index plus one is the line count, so text of
            // three lines gives 3.
            lineNumericUpDown.Maximum = this.richTextBox.GetLineFromCharIndex(this.richTextBox.Text.Length) + 1;
            lineNumericUpDown.Value = this.richTextBox.GetLineFromCharIndex(this.richTextBox.GetFirstCharIndexOfCurrentLine()) + 1;
            this.Show();
        }

        #region イベントハンドラ

        /// <summary>
        /// 選択ボタンクリック
        /// </summary>
        private void selectButton_Click(object sender, System.EventArgs e)
        {
            richTextBox.Select(richTextBox.GetFirstCharIndexFromLine((int)lineNumericUpDown.Value - 1), richTextBox.Lines.Length == 0 ? 0 : richTextBox.Lines[(int)lineNumericUpDown.Value - 1].Length);
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Close ends this instance, unlike the find and replace dialogs, which hide.
            Close();
        }

        #endregion

    }
}
