/*
 * Runs a find-and-replace dialog over the RichTextBox passed to the constructor. FindText rebuilds
 * the search flags from the current checkboxes on each call, searches from the selection toward
 * the end or the start, and selects the hit. ReplaceText replaces the selection if it already
 * equals the search text; otherwise it first finds the next match. Afterward it searches again so
 * the following match is selected. Replace-all repeats this until nothing is replaced and then
 * reports the count. Closing only hides the form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace AutoComplete
{
    /// -------------------------------------------------------------------
    /// <summary>
    /// 文字列置換画面の実装です。
    /// </summary>
    /// -------------------------------------------------------------------
    public class ReplaceForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 再利用可能なコンポーネントを格納します。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 検索先ラベル
        /// </summary>
        private System.Windows.Forms.Label searchLabel;
        /// <summary>
        /// 検索オプショングループ
        /// </summary>
        private System.Windows.Forms.GroupBox optionGroupBox;
        /// <summary>
        /// 検索元テキストボックス
        /// </summary>
        private System.Windows.Forms.TextBox searchTextBox;
        /// <summary>
        /// 実行ボタン
        /// </summary>
        private System.Windows.Forms.Button findButton;
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private System.Windows.Forms.Button closeButton;
        /// <summary>
        /// 下方向検索ラジオボタン
        /// </summary>
        private System.Windows.Forms.RadioButton downRadioButton;
        /// <summary>
        /// 上方向検索ラジオボタン
        /// </summary>
        private System.Windows.Forms.RadioButton upRadioButton;
        /// <summary>
        /// 方向ラベル
        /// </summary>
        private System.Windows.Forms.Label directionLabel;
        /// <summary>
        /// 単語完全一致チェックボックス
        /// </summary>
        private System.Windows.Forms.CheckBox wholeWordCheckBox;
        /// <summary>
        /// 大文字小文字チェックボックス
        /// </summary>
        private System.Windows.Forms.CheckBox matchCaseCheckBox;
        /// <summary>
        /// 置換えラベル
        /// </summary>
        private System.Windows.Forms.Label replaceLabel;
        /// <summary>
        /// 置換えテキストボックス
        /// </summary>
        private System.Windows.Forms.TextBox replaceTextBox;
        /// <summary>
        /// 置換えボタン
        /// </summary>
        private System.Windows.Forms.Button replaceButton;
        /// <summary>
        /// 全て置換えボタン
        /// </summary>
        private System.Windows.Forms.Button replaceAllButton;
        /// <summary>
        /// テキストボックス
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox;
        /// <summary>
        /// Finds
        /// </summary>
        private System.Windows.Forms.RichTextBoxFinds findOptions;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceForm));
            this.matchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.searchLabel = new System.Windows.Forms.Label();
            this.optionGroupBox = new System.Windows.Forms.GroupBox();
            this.wholeWordCheckBox = new System.Windows.Forms.CheckBox();
            this.downRadioButton = new System.Windows.Forms.RadioButton();
            this.upRadioButton = new System.Windows.Forms.RadioButton();
            this.directionLabel = new System.Windows.Forms.Label();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.findButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.replaceLabel = new System.Windows.Forms.Label();
            this.replaceTextBox = new System.Windows.Forms.TextBox();
            this.replaceButton = new System.Windows.Forms.Button();
            this.replaceAllButton = new System.Windows.Forms.Button();
            this.optionGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // checkBox2
            //
            this.matchCaseCheckBox.AutoSize = true;
            this.matchCaseCheckBox.Location = new System.Drawing.Point(146, 40);
            this.matchCaseCheckBox.Name = TextDecoder.kz("CmwGgmW4pJEdBL");
            this.matchCaseCheckBox.Size = new System.Drawing.Size(170, 16);
            this.matchCaseCheckBox.TabIndex = 7;
            this.matchCaseCheckBox.Text = TextDecoder.kz("KcVLUHQ6dmk1luRI");
            this.matchCaseCheckBox.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.searchLabel.AutoSize = true;
            this.searchLabel.Location = new System.Drawing.Point(6, 15);
            this.searchLabel.Name = TextDecoder.kz("UBWd0dTYG75aeBZG");
            this.searchLabel.Size = new System.Drawing.Size(87, 12);
            this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = TextDecoder.kz("062WnJtKQ4jpj5mw");
            //
            // groupBox1
            //
            this.optionGroupBox.Controls.Add(this.matchCaseCheckBox);
            this.optionGroupBox.Controls.Add(this.wholeWordCheckBox);
            this.optionGroupBox.Controls.Add(this.downRadioButton);
            this.optionGroupBox.Controls.Add(this.upRadioButton);
            this.optionGroupBox.Controls.Add(this.directionLabel);
            this.optionGroupBox.Location = new System.Drawing.Point(12, 63);
            this.optionGroupBox.Name = TextDecoder.kz("6LA4r0T46b1z3ZHi");
            this.optionGroupBox.Size = new System.Drawing.Size(322, 67);
            this.optionGroupBox.TabIndex = 4;
            this.optionGroupBox.TabStop = false;
            this.optionGroupBox.Text = TextDecoder.kz("jYrGigGUtHjLoNyc");
            //
            // checkBox1
            //
            this.wholeWordCheckBox.AutoSize = true;
            this.wholeWordCheckBox.Location = new System.Drawing.Point(17, 40);
            this.wholeWordCheckBox.Name = TextDecoder.kz("zbwi8vLb0JHhpkrk");
            this.wholeWordCheckBox.Size = new System.Drawing.Size(123, 16);
            this.wholeWordCheckBox.TabIndex = 6;
            this.wholeWordCheckBox.Text = TextDecoder.kz("px3YAN4ravsVZdU2");
            this.wholeWordCheckBox.UseVisualStyleBackColor = true;
            //
            // radioButton2
            //
            this.downRadioButton.AutoSize = true;
            this.downRadioButton.Checked = true;
            this.downRadioButton.Location = new System.Drawing.Point(171, 13);
            this.downRadioButton.Name = TextDecoder.kz("PATHknOVKlEX5k1J");
            this.downRadioButton.Size = new System.Drawing.Size(85, 16);
            this.downRadioButton.TabIndex = 5;
            this.downRadioButton.TabStop = true;
            this.downRadioButton.Text = TextDecoder.kz("jjXxxhMsKzEIpdNS");
            this.downRadioButton.UseVisualStyleBackColor = true;
            //
            // radioButton1
            //
            this.upRadioButton.AutoSize = true;
            this.upRadioButton.Location = new System.Drawing.Point(80, 13);
            this.upRadioButton.Name = TextDecoder.kz("MLc59dvQmxzFLBdh");
            this.upRadioButton.Size = new System.Drawing.Size(85, 16);
            this.upRadioButton.TabIndex = 4;
            this.upRadioButton.Text = TextDecoder.kz("fMKZRxYb1yMTLNMY");
            this.upRadioButton.UseVisualStyleBackColor = true;
            //
            // label4
            //
            this.directionLabel.AutoSize = true;
            this.directionLabel.Location = new System.Drawing.Point(15, 15);
            this.directionLabel.Name = TextDecoder.kz("xpqwUGolSjvrRagN");
            this.directionLabel.Size = new System.Drawing.Size(59, 12);
            this.directionLabel.TabIndex = 0;
            this.directionLabel.Text = TextDecoder.kz("FBXLdoPHGjSfX9e2");
            //
            // textBox1
            //
            this.searchTextBox.Location = new System.Drawing.Point(99, 12);
            this.searchTextBox.Name = TextDecoder.kz("XulPYD0Bv4H0frh1");
            this.searchTextBox.Size = new System.Drawing.Size(231, 19);
            this.searchTextBox.TabIndex = 1;
            //
            // button1
            //
            this.findButton.Location = new System.Drawing.Point(340, 9);
            this.findButton.Name = TextDecoder.kz("Q86Oh8Z6vUAie8vd");
            this.findButton.Size = new System.Drawing.Size(95, 25);
            this.findButton.TabIndex = 8;
            this.findButton.Text = TextDecoder.kz("Rym60gcqe3UuLq5A");
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(findButton_Click);
            //
            // button2
            //
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(340, 105);
            this.closeButton.Name = TextDecoder.kz("Mmm9M5hTzp7LVYXe");
            this.closeButton.Size = new System.Drawing.Size(95, 25);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = TextDecoder.kz("ovJ7Bvhc1gAnMueg");
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(closeButton_Click);
            //
            // label2
            //
            this.replaceLabel.AutoSize = true;
            this.replaceLabel.Location = new System.Drawing.Point(8, 40);
            this.replaceLabel.Name = TextDecoder.kz("HwmFZDwmR4vXMDxB");
            this.replaceLabel.Size = new System.Drawing.Size(86, 12);
            this.replaceLabel.TabIndex = 2;
            this.replaceLabel.Text = TextDecoder.kz("BE0XwCBxzTUlOFuH");
            //
            // textBox2
            //
            this.replaceTextBox.Location = new System.Drawing.Point(99, 37);
            this.replaceTextBox.Name = TextDecoder.kz("ldJqPnUNrlBY8A2W");
            this.replaceTextBox.Size = new System.Drawing.Size(231, 19);
            this.replaceTextBox.TabIndex = 3;
            //
            // button3
            //
            this.replaceButton.Location = new System.Drawing.Point(340, 40);
            this.replaceButton.Name = TextDecoder.kz("B61eaxjpn2RBr4Ql");
            this.replaceButton.Size = new System.Drawing.Size(95, 25);
            this.replaceButton.TabIndex = 9;
            this.replaceButton.Text = TextDecoder.kz("UqiRsu8UC7ijNCWH");
            this.replaceButton.UseVisualStyleBackColor = true;
            this.replaceButton.Click += new System.EventHandler(replaceButton_Click);
            //
            // button4
            //
            this.replaceAllButton.Location = new System.Drawing.Point(340, 71);
            this.replaceAllButton.Name = TextDecoder.kz("LVNK6IU8ActnsXAd");
            this.replaceAllButton.Size = new System.Drawing.Size(95, 25);
            this.replaceAllButton.TabIndex = 10;
            this.replaceAllButton.Text = TextDecoder.kz("mKMPsotC90veEnvG");
            this.replaceAllButton.UseVisualStyleBackColor = true;
            this.replaceAllButton.Click += new System.EventHandler(replaceAllButton_Click);
            //
            // Replace
            //
            this.AcceptButton = this.findButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(447, 141);
            this.ControlBox = false;
            this.Controls.Add(this.replaceAllButton);
            this.Controls.Add(this.replaceButton);
            this.Controls.Add(this.replaceTextBox);
            this.Controls.Add(this.replaceLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.findButton);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.optionGroupBox);
            this.Controls.Add(this.searchLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject(TextDecoder.kz("C8PVkejpF7tU1HFL"));
            this.Name = TextDecoder.kz("ReJa0HRSgkm4kTfE");
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = TextDecoder.kz("1bfp7wEg9zVqdHeM");
            this.TopMost = true;
            this.optionGroupBox.ResumeLayout(false);
            this.optionGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 検索文字列を取得または設定します。
        /// </summary>
        public string SearchKey
        {
            // Reads and writes the search box directly, so a value set here becomes the key for
            // the next find or replace.
            get
            {
                return this.searchTextBox.Text;
            }
            set
            {
                this.searchTextBox.Text = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="richTextBox">テキストボックス</param>
        public ReplaceForm(System.Windows.Forms.RichTextBox richTextBox)
        {
            this.richTextBox = richTextBox;
            this.InitializeComponent();
        }

        #region 独自メソッド

        /// <summary>
        /// 文字列を検索します。
        /// </summary>
        /// <returns>見つかれば True</returns>
        private bool FindText()
        {
            // 検索オプションをクリア
            this.findOptions = RichTextBoxFinds.None;
            // 各オプションのチェック確認
            if (this.matchCaseCheckBox.Checked)
                this.findOptions |= RichTextBoxFinds.MatchCase;
            if (this.wholeWordCheckBox.Checked)
                this.findOptions |= RichTextBoxFinds.WholeWord;
            // Reverse pairs with the range in front of the selection below, so Find returns the
            // match nearest the caret.
            if (this.upRadioButton.Checked)
                this.findOptions |= RichTextBoxFinds.Reverse;

            int index;
            // Downward search begins after the end of the selection, so a selected match is passed
            // over, and -1 extends the range to the end of the text. Upward search covers from 0
            // up to the selection start.
            if (this.upRadioButton.Checked)
                index = this.richTextBox.Find(this.searchTextBox.Text, 0, this.richTextBox.SelectionStart, this.findOptions);
            else
                index = this.richTextBox.Find(this.searchTextBox.Text, this.richTextBox.SelectionStart + this.richTextBox.SelectionLength, -1, this.findOptions);
            if (index != -1) this.richTextBox.Select(index, this.searchTextBox.Text.Length); // Mono の Find は見つけた文字列を選択しないため

            // Only whether a match was found is returned; on success the hit is left selected for
            // the caller.
            return index != -1;
        }

        /// <summary>
        /// 文字列を置換します。
        /// </summary>
        /// <returns>置換えれば True</returns>
        private bool ReplaceText()
        {
            // A selection that already equals the search text counts as the match. It is compared
            // ordinally, ignoring case unless the case box is checked, so the hit left selected by
            // a previous find or replace is replaced without searching again.
            bool flag;
            //
            // 指定の文字列を検索
            //
            flag = string.Equals(this.richTextBox.SelectedText, this.searchTextBox.Text, this.matchCaseCheckBox.Checked ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase);
            // Otherwise the next match in the chosen direction is found and selected; if none
            // exists, nothing is replaced.
            if (!flag)
                flag = this.FindText();

            if (flag == false)
                return false;

            // Setting SelectedText replaces the selected match and leaves the caret after the
            // inserted text.
            this.richTextBox.SelectedText = this.replaceTextBox.Text;
            // For example, replacing a match at 10 with a six-character text leaves the caret at
            // 16. Moving back 6 to 10 keeps the next upward search to text before the replacement.
            if (this.upRadioButton.Checked) this.richTextBox.Select(this.richTextBox.SelectionStart - this.replaceTextBox.Text.Length, 0); // 上へは置換えた文字列の前から探す

            // もう一度改めて検索
            this.FindText();
            // True is returned once a replacement is made, even if the follow-up search found
            // nothing. That search's selection is what the next ReplaceText call tests.
            return true;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 検索実行ボタン
        /// </summary>
        private void findButton_Click(object sender, System.EventArgs e)
        {
            // 検索文字列チェック
            if (this.searchTextBox.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("kYw2F2rafz0iQNop"));
                return;
            }
            // 検索
            if (!this.FindText())
            {
                // 見つからなければメッセージ表示
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("Dark1VESNiNMKYxP"));
            }
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Hides rather than closes, so the instance and its entries survive for the next use.
            this.Visible = false;
        }

        /// <summary>
        /// 置換えボタン
        /// </summary>
        private void replaceButton_Click(object sender, System.EventArgs e)
        {
            // Both replace handlers refuse an empty search key with a message before touching the
            // text.
            if (this.searchTextBox.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("m3IT3vbPLreZRysL"));
                return;
            }
            // False means the selection did not hold the search text and no further match exists
            // in the chosen direction.
            if (!this.ReplaceText())
            {
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("mfThUom7iRwgOi51"));
            }
        }

        /// <summary>
        /// 全て置換え
        /// </summary>
        private void replaceAllButton_Click(object sender, System.EventArgs e)
        {
            if (this.searchTextBox.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("mp3mMma2ef3uTrZ0"));
                return;
            }
            int count = 0;
            // Starting at an end of the text rather than at the caret means every match in the
            // chosen direction is reached, not only those past the current selection.
            this.richTextBox.Select(this.upRadioButton.Checked ? this.richTextBox.TextLength : 0, 0); // 上へ置換えるときは末尾から
            // Each successful ReplaceText leaves the next match selected, so the loop stops on the
            // first call that neither holds a selected match nor finds one.
            while (this.ReplaceText())
            {
                count++;
            }
            // 置換え件数を表示
            System.Windows.Forms.MessageBox.Show(count.ToString() + TextDecoder.kz("Y5SjOl29zg9Cty9A"));
        }
        #endregion
    }
}
