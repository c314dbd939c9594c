/*
 * Runs a find dialog over the RichTextBox passed to the constructor. A click on the find button
 * rebuilds findOptions from the checkboxes and radio buttons and then calls SearchNext. SearchNext
 * searches from the caret toward the end or the start and selects the hit itself. Because
 * SearchNext is public and reads findOptions as last built, a call before any click searches with
 * no flags set. Closing only hides the form, so one instance keeps its search text and options
 * between uses.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace AutoComplete
{
    /// -------------------------------------------------------------------
    /// <summary>
    /// 文字検索画面の実装です。
    /// </summary>
    /// -------------------------------------------------------------------
    public class FindForm : System.Windows.Forms.Form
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
        /// 大文字小文字区別チェックボックス
        /// </summary>
        private System.Windows.Forms.CheckBox matchCaseCheckBox;
        /// <summary>
        /// 検索対象TextBox
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox;
        /// <summary>
        /// 検索オプション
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindForm));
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
            this.optionGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // checkBox2
            //
            this.matchCaseCheckBox.AutoSize = true;
            this.matchCaseCheckBox.Location = new System.Drawing.Point(146, 40);
            this.matchCaseCheckBox.Name = TextDecoder.kz("4GxBY369yty7gz94");
            this.matchCaseCheckBox.Size = new System.Drawing.Size(170, 16);
            this.matchCaseCheckBox.TabIndex = 5;
            this.matchCaseCheckBox.Text = TextDecoder.kz("KmGpoSUTgdb35YTZ");
            this.matchCaseCheckBox.UseVisualStyleBackColor = true;
            //
            // label1
            //
            this.searchLabel.AutoSize = true;
            this.searchLabel.Location = new System.Drawing.Point(10, 10);
            this.searchLabel.Name = TextDecoder.kz("khq5gyoGrK9TiMxq");
            this.searchLabel.Size = new System.Drawing.Size(87, 12);
            this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = TextDecoder.kz("bMmd7WJlM8X9FNhQ");
            //
            // groupBox1
            //
            this.optionGroupBox.Controls.Add(this.matchCaseCheckBox);
            this.optionGroupBox.Controls.Add(this.wholeWordCheckBox);
            this.optionGroupBox.Controls.Add(this.downRadioButton);
            this.optionGroupBox.Controls.Add(this.upRadioButton);
            this.optionGroupBox.Controls.Add(this.directionLabel);
            this.optionGroupBox.Location = new System.Drawing.Point(12, 32);
            this.optionGroupBox.Name = TextDecoder.kz("UqoV4ComEBmRyiOK");
            this.optionGroupBox.Size = new System.Drawing.Size(322, 67);
            this.optionGroupBox.TabIndex = 1;
            this.optionGroupBox.TabStop = false;
            this.optionGroupBox.Text = TextDecoder.kz("ZIOQYjESHKUbqbqF");
            //
            // checkBox1
            //
            this.wholeWordCheckBox.AutoSize = true;
            this.wholeWordCheckBox.Location = new System.Drawing.Point(17, 40);
            this.wholeWordCheckBox.Name = TextDecoder.kz("VkwmNn9S3q3MOiI0");
            this.wholeWordCheckBox.Size = new System.Drawing.Size(123, 16);
            this.wholeWordCheckBox.TabIndex = 4;
            this.wholeWordCheckBox.Text = TextDecoder.kz("VMyDBioTRaUXEzhW");
            this.wholeWordCheckBox.UseVisualStyleBackColor = true;
            //
            // radioButton2
            //
            this.downRadioButton.AutoSize = true;
            this.downRadioButton.Checked = true;
            this.downRadioButton.Location = new System.Drawing.Point(171, 13);
            this.downRadioButton.Name = TextDecoder.kz("b1vOFt6iLY4wuowT");
            this.downRadioButton.Size = new System.Drawing.Size(85, 16);
            this.downRadioButton.TabIndex = 3;
            this.downRadioButton.TabStop = true;
            this.downRadioButton.Text = TextDecoder.kz("TWrJj6mdr3e9qc7c");
            this.downRadioButton.UseVisualStyleBackColor = true;
            //
            // radioButton1
            //
            this.upRadioButton.AutoSize = true;
            this.upRadioButton.Location = new System.Drawing.Point(80, 13);
            this.upRadioButton.Name = TextDecoder.kz("6GBJXP4VPNfGXh6x");
            this.upRadioButton.Size = new System.Drawing.Size(85, 16);
            this.upRadioButton.TabIndex = 2;
            this.upRadioButton.Text = TextDecoder.kz("oOV4m3YN2AXBFvZt");
            this.upRadioButton.UseVisualStyleBackColor = true;
            //
            // label4
            //
            this.directionLabel.AutoSize = true;
            this.directionLabel.Location = new System.Drawing.Point(15, 15);
            this.directionLabel.Name = TextDecoder.kz("iT0WkYOTLRPec8fH");
            this.directionLabel.Size = new System.Drawing.Size(59, 12);
            this.directionLabel.TabIndex = 0;
            this.directionLabel.Text = TextDecoder.kz("neqZnQ8I081zAZ2Q");
            //
            // textBox1
            //
            this.searchTextBox.Location = new System.Drawing.Point(103, 7);
            this.searchTextBox.Name = TextDecoder.kz("0RF53HRGnwXR2Gys");
            this.searchTextBox.Size = new System.Drawing.Size(231, 19);
            this.searchTextBox.TabIndex = 1;
            //
            // button1
            //
            this.findButton.Location = new System.Drawing.Point(340, 2);
            this.findButton.Name = TextDecoder.kz("3FAwd89dGVHM3T35");
            this.findButton.Size = new System.Drawing.Size(85, 29);
            this.findButton.TabIndex = 6;
            this.findButton.Text = TextDecoder.kz("XqzPmAMKG1A981ZM");
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(findButton_Click);
            //
            // button2
            //
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(340, 45);
            this.closeButton.Name = TextDecoder.kz("p4uFkyJErVF4vXqx");
            this.closeButton.Size = new System.Drawing.Size(85, 27);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = TextDecoder.kz("OCmZ29ka7G4m9UNU");
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(closeButton_Click);
            //
            // FindRichTextBox
            //
            this.AcceptButton = this.findButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(436, 108);
            this.ControlBox = false;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.findButton);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.optionGroupBox);
            this.Controls.Add(this.searchLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject(TextDecoder.kz("o9YO3rjycNBzhg1W"));
            this.Name = TextDecoder.kz("SqV0XPa5ZtRmE3Vj");
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = TextDecoder.kz("DYo3Bj2OogUurqBH");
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
            // Reads and writes the search box directly, so a value set here is both shown in the
            // dialog and searched for by the next SearchNext.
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
        public FindForm(System.Windows.Forms.RichTextBox richTextBox)
        {
            // The target box is kept for the form's lifetime, and every search reads and moves its
            // selection.
            this.richTextBox = richTextBox;
            this.InitializeComponent();
        }

        /// <summary>
        /// 検索文字列を探します。
        /// </summary>
        public void SearchNext()
        {
            // 検索文字列チェック
            if (this.searchTextBox.Text.Length == 0)
            {
                // With no search text, a visible dialog asks for input and refocuses the box,
                // while a hidden one is just shown, so calling SearchNext with an empty key opens
                // the dialog instead of searching.
                if (this.Visible)
                {
                    System.Windows.Forms.MessageBox.Show(TextDecoder.kz("BxXtGuemKDgPdRr5"));
                    this.searchTextBox.Focus();
                    return;
                }
                this.Show();
                return;
            }

            // 指定の文字列を検索
            int index;
            // Upward search covers only the text before the selection start. Downward search
            // starts after the end of the selection, with -1 meaning the end of the text, so the
            // current hit is skipped. For example, with a match selected at 10 of length 5, the
            // next downward search begins at 15.
            if (this.upRadioButton.Checked)
                index = this.richTextBox.Find(this.searchTextBox.Text, 0, this.richTextBox.SelectionStart, this.findOptions);
            else
                index = this.richTextBox.Find(this.searchTextBox.Text, this.richTextBox.SelectionLength + this.richTextBox.SelectionStart, -1, this.findOptions);
            if (index != -1) this.richTextBox.Select(index, this.searchTextBox.Text.Length); // Mono の Find は見つけた文字列を選択しないため

            // On no hit the selection is left unchanged.
            if (index == -1)
            {
                System.Windows.Forms.MessageBox.Show(TextDecoder.kz("4RaUc3LcYwNaGJgN"));
            }
        }

        #region イベントハンドラ

        /// <summary>
        /// 検索ボタンクリック
        /// </summary>
        private void findButton_Click(object sender, System.EventArgs e)
        {
            // RichTextBoxFinds列挙体の初期化
            this.findOptions = RichTextBoxFinds.None;

            // 大文字/小文字を区別するか？
            if (this.matchCaseCheckBox.Checked)
                this.findOptions |= RichTextBoxFinds.MatchCase;
            if (this.wholeWordCheckBox.Checked)
                this.findOptions |= RichTextBoxFinds.WholeWord;
            // Reverse makes Find take the last match within the range, which is the one nearest
            // the caret for an upward search.
            if (this.upRadioButton.Checked)
                this.findOptions |= RichTextBoxFinds.Reverse;

            // 検索を実行する
            this.SearchNext();
        }

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Hides rather than closes, so the same instance, with its text and options, can be
            // shown again.
            this.Visible = false;
        }

        #endregion
    }
}
