namespace SydeTo
{
    partial class frmNewProject
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewProject));
            this.Line1 = new System.Windows.Forms.Label();
            this.Line2 = new System.Windows.Forms.Label();
            this.Line3 = new System.Windows.Forms.Label();
            this.Line4 = new System.Windows.Forms.Label();
            this.lRecentProjects = new System.Windows.Forms.Label();
            this.lGetStarted = new System.Windows.Forms.Label();
            this.tmrLayout = new System.Windows.Forms.Timer(this.components);
            this.lManualLocal = new System.Windows.Forms.Label();
            this.lManualOnline = new System.Windows.Forms.Label();
            this.lProject1 = new System.Windows.Forms.Label();
            this.lProject2 = new System.Windows.Forms.Label();
            this.lProject3 = new System.Windows.Forms.Label();
            this.lProject4 = new System.Windows.Forms.Label();
            this.lProject5 = new System.Windows.Forms.Label();
            this.lProject6 = new System.Windows.Forms.Label();
            this.imgBtn = new System.Windows.Forms.PictureBox();
            this.lBtn = new System.Windows.Forms.Label();
            this.imgProject6 = new System.Windows.Forms.PictureBox();
            this.imgProject5 = new System.Windows.Forms.PictureBox();
            this.imgProject4 = new System.Windows.Forms.PictureBox();
            this.imgProject3 = new System.Windows.Forms.PictureBox();
            this.imgProject2 = new System.Windows.Forms.PictureBox();
            this.imgProject1 = new System.Windows.Forms.PictureBox();
            this.imgManualOnline = new System.Windows.Forms.PictureBox();
            this.imgManualLocal = new System.Windows.Forms.PictureBox();
            this.imgNewBtn = new System.Windows.Forms.PictureBox();
            this.imgOpenBtn = new System.Windows.Forms.PictureBox();
            this.picTitleBg = new System.Windows.Forms.PictureBox();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lTestLen = new System.Windows.Forms.Label();
            this.imgRegister = new System.Windows.Forms.PictureBox();
            this.lRegister = new System.Windows.Forms.Label();
            this.tmrTouch = new System.Windows.Forms.Timer(this.components);
            this.lCopyRight = new System.Windows.Forms.Label();
            this.lOpenProjectFake = new System.Windows.Forms.Label();
            this.lNewProjectFake = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgBtn)).BeginInit();
            this.imgBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgManualOnline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgManualLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgNewBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgOpenBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitleBg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgRegister)).BeginInit();
            this.SuspendLayout();
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.Color.White;
            this.Line1.Location = new System.Drawing.Point(20, 134);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(350, 1);
            this.Line1.TabIndex = 3;
            // 
            // Line2
            // 
            this.Line2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.Line2.Location = new System.Drawing.Point(20, 133);
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(350, 1);
            this.Line2.TabIndex = 4;
            // 
            // Line3
            // 
            this.Line3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.Line3.Location = new System.Drawing.Point(20, 330);
            this.Line3.Name = "Line3";
            this.Line3.Size = new System.Drawing.Size(350, 1);
            this.Line3.TabIndex = 5;
            // 
            // Line4
            // 
            this.Line4.BackColor = System.Drawing.Color.White;
            this.Line4.Location = new System.Drawing.Point(20, 331);
            this.Line4.Name = "Line4";
            this.Line4.Size = new System.Drawing.Size(350, 1);
            this.Line4.TabIndex = 6;
            // 
            // lRecentProjects
            // 
            this.lRecentProjects.AutoSize = true;
            this.lRecentProjects.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lRecentProjects.Location = new System.Drawing.Point(20, 126);
            this.lRecentProjects.Name = "lRecentProjects";
            this.lRecentProjects.Size = new System.Drawing.Size(95, 12);
            this.lRecentProjects.TabIndex = 7;
            this.lRecentProjects.Text = "Recent Projects:";
            // 
            // lGetStarted
            // 
            this.lGetStarted.AutoSize = true;
            this.lGetStarted.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lGetStarted.Location = new System.Drawing.Point(20, 324);
            this.lGetStarted.Name = "lGetStarted";
            this.lGetStarted.Size = new System.Drawing.Size(93, 12);
            this.lGetStarted.TabIndex = 8;
            this.lGetStarted.Text = "Getting Started:";
            // 
            // tmrLayout
            // 
            this.tmrLayout.Interval = 50;
            this.tmrLayout.Tick += new System.EventHandler(this.tmrLayout_Tick);
            // 
            // lManualLocal
            // 
            this.lManualLocal.AutoSize = true;
            this.lManualLocal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lManualLocal.Location = new System.Drawing.Point(55, 352);
            this.lManualLocal.Name = "lManualLocal";
            this.lManualLocal.Size = new System.Drawing.Size(43, 12);
            this.lManualLocal.TabIndex = 9;
            this.lManualLocal.Text = "lManual";
            this.lManualLocal.Click += new System.EventHandler(this.lManualLocal_Click);
            this.lManualLocal.MouseEnter += new System.EventHandler(this.lManual_MouseEnter);
            this.lManualLocal.MouseLeave += new System.EventHandler(this.lManual_MouseLeave);
            // 
            // lManualOnline
            // 
            this.lManualOnline.AutoSize = true;
            this.lManualOnline.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lManualOnline.Location = new System.Drawing.Point(172, 352);
            this.lManualOnline.Name = "lManualOnline";
            this.lManualOnline.Size = new System.Drawing.Size(43, 12);
            this.lManualOnline.TabIndex = 10;
            this.lManualOnline.Text = "lManual";
            this.lManualOnline.Click += new System.EventHandler(this.lManualOnline_Click);
            this.lManualOnline.MouseEnter += new System.EventHandler(this.lManual_MouseEnter);
            this.lManualOnline.MouseLeave += new System.EventHandler(this.lManual_MouseLeave);
            // 
            // lProject1
            // 
            this.lProject1.Location = new System.Drawing.Point(50, 154);
            this.lProject1.Name = "lProject1";
            this.lProject1.Size = new System.Drawing.Size(301, 16);
            this.lProject1.TabIndex = 0;
            this.lProject1.Text = "label1";
            this.lProject1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // lProject2
            // 
            this.lProject2.Location = new System.Drawing.Point(50, 181);
            this.lProject2.Name = "lProject2";
            this.lProject2.Size = new System.Drawing.Size(301, 16);
            this.lProject2.TabIndex = 1;
            this.lProject2.Text = "label2";
            this.lProject2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // lProject3
            // 
            this.lProject3.Location = new System.Drawing.Point(50, 208);
            this.lProject3.Name = "lProject3";
            this.lProject3.Size = new System.Drawing.Size(301, 16);
            this.lProject3.TabIndex = 2;
            this.lProject3.Text = "label3";
            this.lProject3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // lProject4
            // 
            this.lProject4.Location = new System.Drawing.Point(50, 235);
            this.lProject4.Name = "lProject4";
            this.lProject4.Size = new System.Drawing.Size(301, 16);
            this.lProject4.TabIndex = 3;
            this.lProject4.Text = "label4";
            this.lProject4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // lProject5
            // 
            this.lProject5.Location = new System.Drawing.Point(50, 262);
            this.lProject5.Name = "lProject5";
            this.lProject5.Size = new System.Drawing.Size(301, 16);
            this.lProject5.TabIndex = 4;
            this.lProject5.Text = "label5";
            this.lProject5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // lProject6
            // 
            this.lProject6.Location = new System.Drawing.Point(50, 289);
            this.lProject6.Name = "lProject6";
            this.lProject6.Size = new System.Drawing.Size(301, 16);
            this.lProject6.TabIndex = 5;
            this.lProject6.Text = "label6";
            this.lProject6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lProject6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgBtn
            // 
            this.imgBtn.BackgroundImage = global::SydeTo.Properties.Resources.BtnProject;
            this.imgBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgBtn.Controls.Add(this.lBtn);
            this.imgBtn.Image = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgBtn.Location = new System.Drawing.Point(20, 148);
            this.imgBtn.Name = "imgBtn";
            this.imgBtn.Padding = new System.Windows.Forms.Padding(10, 5, 0, 0);
            this.imgBtn.Size = new System.Drawing.Size(348, 29);
            this.imgBtn.TabIndex = 25;
            this.imgBtn.TabStop = false;
            // 
            // lBtn
            // 
            this.lBtn.BackColor = System.Drawing.Color.Transparent;
            this.lBtn.Location = new System.Drawing.Point(30, 6);
            this.lBtn.Name = "lBtn";
            this.lBtn.Size = new System.Drawing.Size(301, 16);
            this.lBtn.TabIndex = 27;
            this.lBtn.Text = "label1";
            this.lBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lBtn_MouseUp);
            // 
            // imgProject6
            // 
            this.imgProject6.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject6.Location = new System.Drawing.Point(30, 288);
            this.imgProject6.Name = "imgProject6";
            this.imgProject6.Size = new System.Drawing.Size(16, 16);
            this.imgProject6.TabIndex = 24;
            this.imgProject6.TabStop = false;
            this.imgProject6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgProject5
            // 
            this.imgProject5.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject5.Location = new System.Drawing.Point(30, 261);
            this.imgProject5.Name = "imgProject5";
            this.imgProject5.Size = new System.Drawing.Size(16, 16);
            this.imgProject5.TabIndex = 23;
            this.imgProject5.TabStop = false;
            this.imgProject5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgProject4
            // 
            this.imgProject4.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject4.Location = new System.Drawing.Point(30, 234);
            this.imgProject4.Name = "imgProject4";
            this.imgProject4.Size = new System.Drawing.Size(16, 16);
            this.imgProject4.TabIndex = 22;
            this.imgProject4.TabStop = false;
            this.imgProject4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgProject3
            // 
            this.imgProject3.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject3.Location = new System.Drawing.Point(30, 207);
            this.imgProject3.Name = "imgProject3";
            this.imgProject3.Size = new System.Drawing.Size(16, 16);
            this.imgProject3.TabIndex = 21;
            this.imgProject3.TabStop = false;
            this.imgProject3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgProject2
            // 
            this.imgProject2.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject2.Location = new System.Drawing.Point(30, 180);
            this.imgProject2.Name = "imgProject2";
            this.imgProject2.Size = new System.Drawing.Size(16, 16);
            this.imgProject2.TabIndex = 20;
            this.imgProject2.TabStop = false;
            this.imgProject2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgProject1
            // 
            this.imgProject1.BackgroundImage = global::SydeTo.Properties.Resources.recentlyProj;
            this.imgProject1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgProject1.Location = new System.Drawing.Point(30, 153);
            this.imgProject1.Name = "imgProject1";
            this.imgProject1.Size = new System.Drawing.Size(16, 16);
            this.imgProject1.TabIndex = 19;
            this.imgProject1.TabStop = false;
            this.imgProject1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Project_MouseMove);
            // 
            // imgManualOnline
            // 
            this.imgManualOnline.BackgroundImage = global::SydeTo.Properties.Resources.manual;
            this.imgManualOnline.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgManualOnline.Location = new System.Drawing.Point(147, 350);
            this.imgManualOnline.Name = "imgManualOnline";
            this.imgManualOnline.Size = new System.Drawing.Size(16, 16);
            this.imgManualOnline.TabIndex = 12;
            this.imgManualOnline.TabStop = false;
            // 
            // imgManualLocal
            // 
            this.imgManualLocal.BackgroundImage = global::SydeTo.Properties.Resources.manual;
            this.imgManualLocal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgManualLocal.Location = new System.Drawing.Point(30, 350);
            this.imgManualLocal.Name = "imgManualLocal";
            this.imgManualLocal.Size = new System.Drawing.Size(16, 16);
            this.imgManualLocal.TabIndex = 11;
            this.imgManualLocal.TabStop = false;
            // 
            // imgNewBtn
            // 
            this.imgNewBtn.BackgroundImage = global::SydeTo.Properties.Resources.BtnNormal;
            this.imgNewBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgNewBtn.Image = global::SydeTo.Properties.Resources.newProj;
            this.imgNewBtn.Location = new System.Drawing.Point(200, 80);
            this.imgNewBtn.Name = "imgNewBtn";
            this.imgNewBtn.Padding = new System.Windows.Forms.Padding(35, 8, 0, 0);
            this.imgNewBtn.Size = new System.Drawing.Size(167, 33);
            this.imgNewBtn.TabIndex = 2;
            this.imgNewBtn.TabStop = false;
            this.imgNewBtn.Paint += new System.Windows.Forms.PaintEventHandler(this.imgNewBtn_Paint);
            this.imgNewBtn.MouseEnter += new System.EventHandler(this.imgBtn_MouseEnter);
            this.imgNewBtn.MouseLeave += new System.EventHandler(this.imgBtn_MouseLeave);
            this.imgNewBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imgNewBtn_MouseUp);
            // 
            // imgOpenBtn
            // 
            this.imgOpenBtn.BackgroundImage = global::SydeTo.Properties.Resources.BtnNormal;
            this.imgOpenBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgOpenBtn.Image = global::SydeTo.Properties.Resources.openProj;
            this.imgOpenBtn.Location = new System.Drawing.Point(20, 80);
            this.imgOpenBtn.Name = "imgOpenBtn";
            this.imgOpenBtn.Padding = new System.Windows.Forms.Padding(35, 8, 0, 0);
            this.imgOpenBtn.Size = new System.Drawing.Size(167, 33);
            this.imgOpenBtn.TabIndex = 1;
            this.imgOpenBtn.TabStop = false;
            this.imgOpenBtn.Paint += new System.Windows.Forms.PaintEventHandler(this.imgOpenBtn_Paint);
            this.imgOpenBtn.MouseEnter += new System.EventHandler(this.imgBtn_MouseEnter);
            this.imgOpenBtn.MouseLeave += new System.EventHandler(this.imgBtn_MouseLeave);
            this.imgOpenBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imgOpenBtn_MouseUp);
            // 
            // picTitleBg
            // 
            this.picTitleBg.Image = ((System.Drawing.Image)(resources.GetObject("picTitleBg.Image")));
            this.picTitleBg.Location = new System.Drawing.Point(0, 0);
            this.picTitleBg.Name = "picTitleBg";
            this.picTitleBg.Size = new System.Drawing.Size(389, 61);
            this.picTitleBg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTitleBg.TabIndex = 0;
            this.picTitleBg.TabStop = false;
            // 
            // lTestLen
            // 
            this.lTestLen.AutoSize = true;
            this.lTestLen.Location = new System.Drawing.Point(348, 27);
            this.lTestLen.Name = "lTestLen";
            this.lTestLen.Size = new System.Drawing.Size(33, 12);
            this.lTestLen.TabIndex = 26;
            this.lTestLen.Text = "label1";
            // 
            // imgRegister
            // 
            this.imgRegister.BackgroundImage = global::SydeTo.Properties.Resources.manual;
            this.imgRegister.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgRegister.Location = new System.Drawing.Point(265, 350);
            this.imgRegister.Name = "imgRegister";
            this.imgRegister.Size = new System.Drawing.Size(16, 16);
            this.imgRegister.TabIndex = 27;
            this.imgRegister.TabStop = false;
            // 
            // lRegister
            // 
            this.lRegister.AutoSize = true;
            this.lRegister.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lRegister.Location = new System.Drawing.Point(290, 352);
            this.lRegister.Name = "lRegister";
            this.lRegister.Size = new System.Drawing.Size(43, 12);
            this.lRegister.TabIndex = 28;
            this.lRegister.Text = "lManual";
            this.lRegister.Click += new System.EventHandler(this.lRegister_Click);
            this.lRegister.MouseEnter += new System.EventHandler(this.lManual_MouseEnter);
            this.lRegister.MouseLeave += new System.EventHandler(this.lManual_MouseLeave);
            // 
            // tmrTouch
            // 
            this.tmrTouch.Tick += new System.EventHandler(this.tmrTouch_Tick);
            // 
            // lCopyRight
            // 
            this.lCopyRight.AutoSize = true;
            this.lCopyRight.BackColor = System.Drawing.Color.White;
            this.lCopyRight.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lCopyRight.Location = new System.Drawing.Point(66, 37);
            this.lCopyRight.Name = "lCopyRight";
            this.lCopyRight.Size = new System.Drawing.Size(167, 12);
            this.lCopyRight.TabIndex = 29;
            this.lCopyRight.Text = "© 2003-2019 Example Vendor Corporation";
            // 
            // lOpenProjectFake
            // 
            this.lOpenProjectFake.AutoSize = true;
            this.lOpenProjectFake.Location = new System.Drawing.Point(86, 90);
            this.lOpenProjectFake.Name = "lOpenProjectFake";
            this.lOpenProjectFake.Size = new System.Drawing.Size(48, 12);
            this.lOpenProjectFake.TabIndex = 30;
            this.lOpenProjectFake.Text = "fakeopen";
            this.lOpenProjectFake.Visible = false;
            // 
            // lNewProjectFake
            // 
            this.lNewProjectFake.AutoSize = true;
            this.lNewProjectFake.Location = new System.Drawing.Point(256, 90);
            this.lNewProjectFake.Name = "lNewProjectFake";
            this.lNewProjectFake.Size = new System.Drawing.Size(44, 12);
            this.lNewProjectFake.TabIndex = 31;
            this.lNewProjectFake.Text = "fakenew";
            this.lNewProjectFake.Visible = false;
            // 
            // frmNewProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(389, 392);
            this.Controls.Add(this.lNewProjectFake);
            this.Controls.Add(this.lOpenProjectFake);
            this.Controls.Add(this.lCopyRight);
            this.Controls.Add(this.lRegister);
            this.Controls.Add(this.imgRegister);
            this.Controls.Add(this.imgProject6);
            this.Controls.Add(this.imgProject5);
            this.Controls.Add(this.imgProject4);
            this.Controls.Add(this.imgProject3);
            this.Controls.Add(this.imgProject2);
            this.Controls.Add(this.imgProject1);
            this.Controls.Add(this.lProject6);
            this.Controls.Add(this.lProject5);
            this.Controls.Add(this.lProject4);
            this.Controls.Add(this.lProject3);
            this.Controls.Add(this.lProject2);
            this.Controls.Add(this.lProject1);
            this.Controls.Add(this.imgManualOnline);
            this.Controls.Add(this.imgManualLocal);
            this.Controls.Add(this.lManualOnline);
            this.Controls.Add(this.lManualLocal);
            this.Controls.Add(this.lGetStarted);
            this.Controls.Add(this.lRecentProjects);
            this.Controls.Add(this.Line4);
            this.Controls.Add(this.Line3);
            this.Controls.Add(this.Line2);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.imgNewBtn);
            this.Controls.Add(this.imgOpenBtn);
            this.Controls.Add(this.picTitleBg);
            this.Controls.Add(this.imgBtn);
            this.Controls.Add(this.lTestLen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::SydeTo.Properties.Resources.e8;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewProject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmNewProject";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNewProject_FormClosed);
            this.Load += new System.EventHandler(this.frmNewProject_Load);
            this.MouseEnter += new System.EventHandler(this.frmNewProject_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.imgBtn)).EndInit();
            this.imgBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgProject6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgManualOnline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgManualLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgNewBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgOpenBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitleBg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgRegister)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picTitleBg;
        private System.Windows.Forms.PictureBox imgOpenBtn;
        private System.Windows.Forms.PictureBox imgNewBtn;
        private System.Windows.Forms.Label Line1;
        private System.Windows.Forms.Label Line2;
        private System.Windows.Forms.Label Line3;
        private System.Windows.Forms.Label Line4;
        private System.Windows.Forms.Label lRecentProjects;
        private System.Windows.Forms.Label lGetStarted;
        private System.Windows.Forms.Timer tmrLayout;
        private System.Windows.Forms.Label lManualLocal;
        private System.Windows.Forms.Label lManualOnline;
        private System.Windows.Forms.PictureBox imgManualLocal;
        private System.Windows.Forms.PictureBox imgManualOnline;
        private System.Windows.Forms.Label lProject1;
        private System.Windows.Forms.Label lProject2;
        private System.Windows.Forms.Label lProject3;
        private System.Windows.Forms.Label lProject4;
        private System.Windows.Forms.Label lProject5;
        private System.Windows.Forms.Label lProject6;
        private System.Windows.Forms.PictureBox imgProject1;
        private System.Windows.Forms.PictureBox imgProject2;
        private System.Windows.Forms.PictureBox imgProject3;
        private System.Windows.Forms.PictureBox imgProject4;
        private System.Windows.Forms.PictureBox imgProject5;
        private System.Windows.Forms.PictureBox imgProject6;
        private System.Windows.Forms.PictureBox imgBtn;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.Label lTestLen;
        private System.Windows.Forms.Label lBtn;
        private System.Windows.Forms.PictureBox imgRegister;
        private System.Windows.Forms.Label lRegister;
        private System.Windows.Forms.Timer tmrTouch;
        private System.Windows.Forms.Label lCopyRight;
        private System.Windows.Forms.Label lOpenProjectFake;
        private System.Windows.Forms.Label lNewProjectFake;
      
    }
}
