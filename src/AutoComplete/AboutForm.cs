using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace AutoComplete
{
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelTitle;
        private PictureBox pictureBoxLogo;
        private GroupBox groupBoxInfo;
        private Button buttonClose;
        private Label Version;
        private Label labelDescription;
        private LinkLabel Copyright;

        // 初期化
        public AboutForm()
        {
            InitializeComponent();
         
            
            // Callers only need to construct the form, because it appears without a separate Show
            // call.
            this.Show();
        }

        // 閉じる
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Form読み込み
        private void AboutForm_Load(object sender, EventArgs e)
        {
            var assembly = System.Reflection.Assembly.GetEntryAssembly();

            Version.Text = Application.ProductVersion;
            Copyright.Text = ((System.Reflection.AssemblyCopyrightAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]).Copyright;
        }

        private void Copyright_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://tools.example/Home/JALRIBEX");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBoxInfo = new System.Windows.Forms.GroupBox();
            this.Copyright = new System.Windows.Forms.LinkLabel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.Version = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font(TextDecoder.kz(""), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(26, 6);
            this.labelTitle.Name = TextDecoder.kz("QŭɷͮѤ");
            this.labelTitle.Size = new System.Drawing.Size(168, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = TextDecoder.kz("");
            // 
            // groupBoxInfo
            // 
            this.groupBoxInfo.Controls.Add(this.Copyright);
            this.groupBoxInfo.Controls.Add(this.labelDescription);
            this.groupBoxInfo.Controls.Add(this.Version);
            this.groupBoxInfo.Location = new System.Drawing.Point(12, 108);
            this.groupBoxInfo.Name = TextDecoder.kz("");
            this.groupBoxInfo.Size = new System.Drawing.Size(370, 161);
            this.groupBoxInfo.TabIndex = 2;
            this.groupBoxInfo.TabStop = false;
            this.groupBoxInfo.Text = TextDecoder.kz("プㇺ㊽㏣㓰旇帰");
            // 
            // Copyright
            // 
            this.Copyright.Font = new System.Drawing.Font(TextDecoder.kz("AŘȪ͜сԧفݪࡰ५੫ୢ"), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Copyright.Location = new System.Drawing.Point(46, 121);
            this.Copyright.Name = TextDecoder.kz("");
            this.Copyright.Size = new System.Drawing.Size(318, 23);
            this.Copyright.TabIndex = 7;
            this.Copyright.TabStop = true;
            this.Copyright.Text = TextDecoder.kz("サ㇑㋸㏪㒦㗉");
            this.Copyright.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.Copyright.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Copyright_LinkClicked);
            // 
            // labelDescription
            // 
            this.labelDescription.Font = new System.Drawing.Font(TextDecoder.kz("AŘȪ͜сԧفݪࡰ५੫ୢ"), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelDescription.Location = new System.Drawing.Point(12, 52);
            this.labelDescription.Name = TextDecoder.kz("");
            this.labelDescription.Size = new System.Drawing.Size(352, 69);
            this.labelDescription.TabIndex = 6;
            this.labelDescription.Text = TextDecoder.kz("");
            // 
            // Version
            // 
            this.Version.Font = new System.Drawing.Font(TextDecoder.kz("AŘȪ͜сԧفݪࡰ५੫ୢ"), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Version.Location = new System.Drawing.Point(14, 24);
            this.Version.Name = TextDecoder.kz("");
            this.Version.Size = new System.Drawing.Size(316, 18);
            this.Version.TabIndex = 4;
            this.Version.Text = TextDecoder.kz("プㇺ㊽㏣㓰旇帰");
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxLogo.ErrorImage = null;
            this.pictureBoxLogo.Image = global::JALRIBEX.Properties.Resources.Logo;
            this.pictureBoxLogo.InitialImage = null;
            this.pictureBoxLogo.Location = new System.Drawing.Point(97, 6);
            this.pictureBoxLogo.Name = TextDecoder.kz("");
            this.pictureBoxLogo.Size = new System.Drawing.Size(214, 96);
            this.pictureBoxLogo.TabIndex = 1;
            this.pictureBoxLogo.TabStop = false;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(135, 275);
            this.buttonClose.Name = TextDecoder.kz("");
            this.buttonClose.Size = new System.Drawing.Size(111, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = TextDecoder.kz("MŊ");
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 310);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxInfo);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBoxLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(TextDecoder.kz(""))));
            this.Name = TextDecoder.kz("");
            this.Text = TextDecoder.kz("");
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.groupBoxInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
