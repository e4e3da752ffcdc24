namespace JalvaTor.ZalsaLio.Forms.controls
{
    partial class ProducerString
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProducerString));
            this.bsProducer = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbIdx = new System.Windows.Forms.TextBox();
            this.rtbTitle = new System.Windows.Forms.RichTextBox();
            this.cmsMacroString = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_ms_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.m_ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mi_font_size_13 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_14 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bsProducer)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.cmsMacroString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tbIdx, 0, 0);
            this.tlpMain.Controls.Add(this.rtbTitle, 1, 0);
            this.tlpMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Name = "tlpMain";
            // 
            // tbIdx
            // 
            this.tbIdx.BackColor = System.Drawing.SystemColors.Info;
            this.tbIdx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbIdx, "tbIdx");
            this.tbIdx.Name = "tbIdx";
            this.tbIdx.ReadOnly = true;
            this.tbIdx.ShortcutsEnabled = false;
            // 
            // rtbTitle
            // 
            this.rtbTitle.BackColor = System.Drawing.SystemColors.Info;
            this.rtbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbTitle.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbTitle, "rtbTitle");
            this.rtbTitle.Name = "rtbTitle";
            this.rtbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.rtbTitle.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // cmsMacroString
            // 
            this.cmsMacroString.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_ms_add,
            this.mi_ms_insert,
            this.mi_ms_delete,
            this.toolStripSeparator2,
            this.mi_font_size_8,
            this.mi_font_size_9,
            this.mi_font_size_10,
            this.mi_font_size_11,
            this.mi_font_size_12,
            this.mi_font_size_13,
            this.mi_font_size_14,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.cmsMacroString.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsMacroString, "cmsMacroString");
            this.cmsMacroString.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMacroString_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_ms_add
            // 
            this.mi_ms_add.Name = "mi_ms_add";
            resources.ApplyResources(this.mi_ms_add, "mi_ms_add");
            this.mi_ms_add.Click += new System.EventHandler(this.mi_ms_add_Click);
            // 
            // mi_ms_insert
            // 
            this.mi_ms_insert.Name = "mi_ms_insert";
            resources.ApplyResources(this.mi_ms_insert, "mi_ms_insert");
            this.mi_ms_insert.Click += new System.EventHandler(this.mi_ms_insert_Click);
            // 
            // mi_ms_delete
            // 
            this.mi_ms_delete.Name = "mi_ms_delete";
            resources.ApplyResources(this.mi_ms_delete, "mi_ms_delete");
            this.mi_ms_delete.Click += new System.EventHandler(this.mi_ms_delete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mi_font_size_8
            // 
            this.mi_font_size_8.Name = "mi_font_size_8";
            resources.ApplyResources(this.mi_font_size_8, "mi_font_size_8");
            this.mi_font_size_8.Tag = "8";
            this.mi_font_size_8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_9
            // 
            this.mi_font_size_9.Name = "mi_font_size_9";
            resources.ApplyResources(this.mi_font_size_9, "mi_font_size_9");
            this.mi_font_size_9.Tag = "9";
            this.mi_font_size_9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_10
            // 
            this.mi_font_size_10.Name = "mi_font_size_10";
            resources.ApplyResources(this.mi_font_size_10, "mi_font_size_10");
            this.mi_font_size_10.Tag = "10";
            this.mi_font_size_10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_11
            // 
            this.mi_font_size_11.Name = "mi_font_size_11";
            resources.ApplyResources(this.mi_font_size_11, "mi_font_size_11");
            this.mi_font_size_11.Tag = "11";
            this.mi_font_size_11.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_12
            // 
            this.mi_font_size_12.Name = "mi_font_size_12";
            resources.ApplyResources(this.mi_font_size_12, "mi_font_size_12");
            this.mi_font_size_12.Tag = "12";
            this.mi_font_size_12.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // mi_font_size_13
            // 
            this.mi_font_size_13.Name = "mi_font_size_13";
            resources.ApplyResources(this.mi_font_size_13, "mi_font_size_13");
            this.mi_font_size_13.Tag = "13";
            this.mi_font_size_13.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_14
            // 
            this.mi_font_size_14.Name = "mi_font_size_14";
            resources.ApplyResources(this.mi_font_size_14, "mi_font_size_14");
            this.mi_font_size_14.Tag = "14";
            this.mi_font_size_14.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // ProducerString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.MaximumSize = new System.Drawing.Size(770, 0);
            this.MinimumSize = new System.Drawing.Size(770, 22);
            this.Name = "ProducerString";
            ((System.ComponentModel.ISupportInitialize)(this.bsProducer)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.cmsMacroString.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource bsProducer;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TextBox tbIdx;
        private System.Windows.Forms.RichTextBox rtbTitle;
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.ContextMenuStrip cmsMacroString;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_add;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_insert;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_8;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_9;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_10;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_11;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider m_ErrorProvider;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_13;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_14;
    }
}
