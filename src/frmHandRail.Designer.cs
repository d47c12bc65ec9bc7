namespace RALTAVEL
{
    partial class frmHandRail
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHandRail));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tbY = new System.Windows.Forms.TextBox();
            this.tbX = new System.Windows.Forms.TextBox();
            this.bnYAdd = new System.Windows.Forms.Button();
            this.bnYSub = new System.Windows.Forms.Button();
            this.bnXSub = new System.Windows.Forms.Button();
            this.bnXAdd = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbA = new System.Windows.Forms.TextBox();
            this.tbP = new System.Windows.Forms.TextBox();
            this.bnAAdd = new System.Windows.Forms.Button();
            this.bnASub = new System.Windows.Forms.Button();
            this.bnPSub = new System.Windows.Forms.Button();
            this.bnPAdd = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btSave = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbClearAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.btCancel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tbWidth = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(421, 402);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "编号";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "角度";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "距离";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "X";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Y";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "直径";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(421, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(517, 153);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tbY);
            this.tabPage1.Controls.Add(this.tbX);
            this.tabPage1.Controls.Add(this.bnYAdd);
            this.tabPage1.Controls.Add(this.bnYSub);
            this.tabPage1.Controls.Add(this.bnXSub);
            this.tabPage1.Controls.Add(this.bnXAdd);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(509, 127);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "直角坐标";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tbY
            // 
            this.tbY.Location = new System.Drawing.Point(93, 71);
            this.tbY.Name = "tbY";
            this.tbY.Size = new System.Drawing.Size(100, 21);
            this.tbY.TabIndex = 2;
            this.tbY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbY_KeyPress);
            // 
            // tbX
            // 
            this.tbX.Location = new System.Drawing.Point(93, 29);
            this.tbX.Name = "tbX";
            this.tbX.Size = new System.Drawing.Size(100, 21);
            this.tbX.TabIndex = 2;
            this.tbX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbX_KeyPress);
            // 
            // bnYAdd
            // 
            this.bnYAdd.Location = new System.Drawing.Point(61, 71);
            this.bnYAdd.Name = "bnYAdd";
            this.bnYAdd.Size = new System.Drawing.Size(20, 23);
            this.bnYAdd.TabIndex = 1;
            this.bnYAdd.Text = "+";
            this.bnYAdd.UseVisualStyleBackColor = true;
            this.bnYAdd.Click += new System.EventHandler(this.bnYAdd_Click);
            // 
            // bnYSub
            // 
            this.bnYSub.Location = new System.Drawing.Point(206, 71);
            this.bnYSub.Name = "bnYSub";
            this.bnYSub.Size = new System.Drawing.Size(20, 23);
            this.bnYSub.TabIndex = 1;
            this.bnYSub.Text = "-";
            this.bnYSub.UseVisualStyleBackColor = true;
            this.bnYSub.Click += new System.EventHandler(this.bnYSub_Click);
            // 
            // bnXSub
            // 
            this.bnXSub.Location = new System.Drawing.Point(206, 29);
            this.bnXSub.Name = "bnXSub";
            this.bnXSub.Size = new System.Drawing.Size(20, 23);
            this.bnXSub.TabIndex = 1;
            this.bnXSub.Text = "-";
            this.bnXSub.UseVisualStyleBackColor = true;
            this.bnXSub.Click += new System.EventHandler(this.bnXSub_Click);
            // 
            // bnXAdd
            // 
            this.bnXAdd.Location = new System.Drawing.Point(61, 29);
            this.bnXAdd.Name = "bnXAdd";
            this.bnXAdd.Size = new System.Drawing.Size(20, 23);
            this.bnXAdd.TabIndex = 1;
            this.bnXAdd.Text = "+";
            this.bnXAdd.UseVisualStyleBackColor = true;
            this.bnXAdd.Click += new System.EventHandler(this.bnXAdd_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "中心点Y";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "中点X";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbA);
            this.tabPage2.Controls.Add(this.tbP);
            this.tabPage2.Controls.Add(this.bnAAdd);
            this.tabPage2.Controls.Add(this.bnASub);
            this.tabPage2.Controls.Add(this.bnPSub);
            this.tabPage2.Controls.Add(this.bnPAdd);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(509, 127);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "极坐标";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbA
            // 
            this.tbA.Location = new System.Drawing.Point(93, 71);
            this.tbA.Name = "tbA";
            this.tbA.Size = new System.Drawing.Size(100, 21);
            this.tbA.TabIndex = 9;
            this.tbA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbA_KeyPress);
            // 
            // tbP
            // 
            this.tbP.Location = new System.Drawing.Point(93, 29);
            this.tbP.Name = "tbP";
            this.tbP.Size = new System.Drawing.Size(100, 21);
            this.tbP.TabIndex = 10;
            this.tbP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbP_KeyPress);
            // 
            // bnAAdd
            // 
            this.bnAAdd.Location = new System.Drawing.Point(61, 71);
            this.bnAAdd.Name = "bnAAdd";
            this.bnAAdd.Size = new System.Drawing.Size(20, 23);
            this.bnAAdd.TabIndex = 5;
            this.bnAAdd.Text = "+";
            this.bnAAdd.UseVisualStyleBackColor = true;
            this.bnAAdd.Click += new System.EventHandler(this.bnAAdd_Click);
            // 
            // bnASub
            // 
            this.bnASub.Location = new System.Drawing.Point(206, 71);
            this.bnASub.Name = "bnASub";
            this.bnASub.Size = new System.Drawing.Size(20, 23);
            this.bnASub.TabIndex = 6;
            this.bnASub.Text = "-";
            this.bnASub.UseVisualStyleBackColor = true;
            this.bnASub.Click += new System.EventHandler(this.bnASub_Click);
            // 
            // bnPSub
            // 
            this.bnPSub.Location = new System.Drawing.Point(206, 29);
            this.bnPSub.Name = "bnPSub";
            this.bnPSub.Size = new System.Drawing.Size(20, 23);
            this.bnPSub.TabIndex = 7;
            this.bnPSub.Text = "-";
            this.bnPSub.UseVisualStyleBackColor = true;
            this.bnPSub.Click += new System.EventHandler(this.bnPSub_Click);
            // 
            // bnPAdd
            // 
            this.bnPAdd.Location = new System.Drawing.Point(61, 29);
            this.bnPAdd.Name = "bnPAdd";
            this.bnPAdd.Size = new System.Drawing.Size(20, 23);
            this.bnPAdd.TabIndex = 8;
            this.bnPAdd.Text = "+";
            this.bnPAdd.UseVisualStyleBackColor = true;
            this.bnPAdd.Click += new System.EventHandler(this.bnPAdd_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "中心极角";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "中心极距";
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(576, 295);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(75, 23);
            this.btSave.TabIndex = 2;
            this.btSave.Text = "保存";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDelete,
            this.tsbClearAll,
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(938, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbAdd.Image")));
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(23, 22);
            this.tsbAdd.Text = "增加";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Enabled = false;
            this.tsbDelete.Image = global::RALTAVEL.Properties.Resources.删除禁;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(23, 22);
            this.tsbDelete.Text = "删除";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsbClearAll
            // 
            this.tsbClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearAll.Image = global::RALTAVEL.Properties.Resources.Exit;
            this.tsbClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearAll.Name = "tsbClearAll";
            this.tsbClearAll.Size = new System.Drawing.Size(23, 22);
            this.tsbClearAll.Text = "退出";
            this.tsbClearAll.Visible = false;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = global::RALTAVEL.Properties.Resources.撤销禁;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "撤销";
            this.toolStripButton1.Visible = false;
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.Image = global::RALTAVEL.Properties.Resources.恢复禁;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "恢复";
            this.toolStripButton2.Visible = false;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(691, 295);
            this.btCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(461, 196);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "直径";
            // 
            // tbWidth
            // 
            this.tbWidth.Location = new System.Drawing.Point(518, 193);
            this.tbWidth.Name = "tbWidth";
            this.tbWidth.Size = new System.Drawing.Size(100, 21);
            this.tbWidth.TabIndex = 7;
            this.tbWidth.Text = "50";
            // 
            // frmHandRail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(938, 427);
            this.Controls.Add(this.tbWidth);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btSave);
            this.Name = "frmHandRail";
            this.Text = "栏杆设置";
            this.Load += new System.EventHandler(this.frmHandRail_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ToolStripButton tsbClearAll;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbWidth;
        private System.Windows.Forms.TextBox tbY;
        private System.Windows.Forms.TextBox tbX;
        private System.Windows.Forms.Button bnYAdd;
        private System.Windows.Forms.Button bnYSub;
        private System.Windows.Forms.Button bnXSub;
        private System.Windows.Forms.Button bnXAdd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbA;
        private System.Windows.Forms.TextBox tbP;
        private System.Windows.Forms.Button bnAAdd;
        private System.Windows.Forms.Button bnASub;
        private System.Windows.Forms.Button bnPSub;
        private System.Windows.Forms.Button bnPAdd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
