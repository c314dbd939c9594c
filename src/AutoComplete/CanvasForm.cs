/*
 * Shows a script's drawing in a scrollable picture box. RunCommand logs a status message and
 * re-parses the script into the held ScriptDocument only when HasChanged reports a change. It
 * passes ResizeCanvas so the parse can replace the backing bitmap, then has the document draw onto
 * that bitmap and shows the form. A user close only hides the form, so the same instance and its
 * parsed document serve the next call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRIBEX.Properties;

namespace AutoComplete
{
    /// <summary>
    /// Pseudo-code Viewer
    /// </summary>
    public class CanvasForm : Form
    {
        /// <summary>
        /// pictureBox1に割り当てる二次元配列
        /// </summary>
        Bitmap image = null;

        ScriptDocument _pseudo;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// m 面の設定
        /// </summary>
        /// <param name="width"> Width</param>
        /// <param name="height">Height</param>
        public void ResizeCanvas(int width, int height)
        {
            // The old bitmap is disposed before it is replaced, so the picture box must be pointed
            // at the new one straight after.
            if (image != null)
            {
                image.Dispose();
            }
            image = new Bitmap(width, height);
            this.pictureBox1.Image = image;
            this.pictureBox1.Size = new System.Drawing.Size(width, height);
        }

        // 初期化
        public CanvasForm()
        {
            InitializeComponent();
            image = new Bitmap(1024,800);
            this.pictureBox1.Image = image;
            _pseudo = new ScriptDocument();
        }

        /// <summary>
        /// ターゲットとなるファイル編集  fn - ファイル名 , ac - LogをPrintするactionクラス
        /// </summary>
        /// <param name="script"></param>
        /// <param name="ac"></param>
        public bool RunCommand(string script, MessageHandler ac)
        {

            ac("FCクラスを初期化中 ...");
            // 結果イメージ图を表示
            if (_pseudo.HasChanged(script))
            {
                _pseudo.Parse(script, new ResizeHandler(ResizeCanvas), ac);
            }
            
            // The field is read after Parse, so drawing goes to whatever bitmap ResizeCanvas may
            // have just created.
            _pseudo.Draw(image, ac);
            this.Refresh();

            this.Show();
            return false;
        }

        private void CanvasForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:
                    // Only a user close is cancelled; other close reasons go ahead, but the form
                    // is hidden in every case.
                    e.Cancel = true;
                    break;
            }
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanvasForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = TextDecoder.kz("");
            this.pictureBox1.Padding = new System.Windows.Forms.Padding(15);
            this.pictureBox1.Size = new System.Drawing.Size(584, 398);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // CanvasForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(TextDecoder.kz(""))));
            this.Name = TextDecoder.kz("");
            this.Text = TextDecoder.kz("");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CanvasForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
