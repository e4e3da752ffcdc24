namespace JalvaTor.ZalsaLio.Forms.certificate
{
    partial class FrmSearch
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearch));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbRefNoYNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefNoBelmevelNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefNoNr = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnSenderClear = new System.Windows.Forms.Button();
            this.tbSender = new System.Windows.Forms.RichTextBox();
            this.btnChooseSender = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnClearCustomer = new System.Windows.Forms.Button();
            this.tbCustomer = new System.Windows.Forms.RichTextBox();
            this.btnChooseCustomer = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.dgvProductList = new System.Windows.Forms.DataGridView();
            this.columnGoodTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClearProduct = new System.Windows.Forms.Button();
            this.rbProductOr = new System.Windows.Forms.RadioButton();
            this.rbProductAnd = new System.Windows.Forms.RadioButton();
            this.btnDeleteProduct = new System.Windows.Forms.Button();
            this.btnChooseProduct = new System.Windows.Forms.Button();
            this.gbProducer = new System.Windows.Forms.GroupBox();
            this.dgvProducerList = new System.Windows.Forms.DataGridView();
            this.ColumnWmi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClearProducer = new System.Windows.Forms.Button();
            this.rbProducerOr = new System.Windows.Forms.RadioButton();
            this.rbProducerAnd = new System.Windows.Forms.RadioButton();
            this.btnDeleteProducer = new System.Windows.Forms.Button();
            this.btnChooseProducer = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ttChoose = new System.Windows.Forms.ToolTip(this.components);
            this.ttDelete = new System.Windows.Forms.ToolTip(this.components);
            this.ttDeleteAll = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbContract = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProductList)).BeginInit();
            this.gbProducer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProducerList)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbRefNoYNr);
            this.groupBox1.Controls.Add(this.tbRefNoBelmevelNr);
            this.groupBox1.Controls.Add(this.tbRefNoNr);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbRefNoYNr
            // 
            this.tbRefNoYNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoYNr, "tbRefNoYNr");
            this.tbRefNoYNr.Name = "tbRefNoYNr";
            // 
            // tbRefNoBelmevelNr
            // 
            this.tbRefNoBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoBelmevelNr, "tbRefNoBelmevelNr");
            this.tbRefNoBelmevelNr.Name = "tbRefNoBelmevelNr";
            // 
            // tbRefNoNr
            // 
            this.tbRefNoNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoNr, "tbRefNoNr");
            this.tbRefNoNr.Name = "tbRefNoNr";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dtTo);
            this.groupBox3.Controls.Add(this.dtFrom);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // dtTo
            // 
            this.dtTo.Checked = false;
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtTo, "dtTo");
            this.dtTo.Name = "dtTo";
            this.dtTo.ShowCheckBox = true;
            // 
            // dtFrom
            // 
            this.dtFrom.Checked = false;
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtFrom, "dtFrom");
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.ShowCheckBox = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBox5, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox6, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox8, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox10, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.gbProducer, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnSenderClear);
            this.groupBox5.Controls.Add(this.tbSender);
            this.groupBox5.Controls.Add(this.btnChooseSender);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // btnSenderClear
            // 
            resources.ApplyResources(this.btnSenderClear, "btnSenderClear");
            this.btnSenderClear.Name = "btnSenderClear";
            this.btnSenderClear.UseVisualStyleBackColor = true;
            this.btnSenderClear.Click += new System.EventHandler(this.btnSenderClear_Click);
            // 
            // tbSender
            // 
            this.tbSender.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbSender, "tbSender");
            this.tbSender.Name = "tbSender";
            // 
            // btnChooseSender
            // 
            resources.ApplyResources(this.btnChooseSender, "btnChooseSender");
            this.btnChooseSender.Name = "btnChooseSender";
            this.btnChooseSender.UseVisualStyleBackColor = true;
            this.btnChooseSender.Click += new System.EventHandler(this.btnChooseSender_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnClearCustomer);
            this.groupBox4.Controls.Add(this.tbCustomer);
            this.groupBox4.Controls.Add(this.btnChooseCustomer);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btnClearCustomer
            // 
            resources.ApplyResources(this.btnClearCustomer, "btnClearCustomer");
            this.btnClearCustomer.Name = "btnClearCustomer";
            this.btnClearCustomer.UseVisualStyleBackColor = true;
            this.btnClearCustomer.Click += new System.EventHandler(this.btnClearCustomer_Click);
            // 
            // tbCustomer
            // 
            this.tbCustomer.AcceptsTab = true;
            this.tbCustomer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbCustomer, "tbCustomer");
            this.tbCustomer.Name = "tbCustomer";
            // 
            // btnChooseCustomer
            // 
            resources.ApplyResources(this.btnChooseCustomer, "btnChooseCustomer");
            this.btnChooseCustomer.Name = "btnChooseCustomer";
            this.btnChooseCustomer.UseVisualStyleBackColor = true;
            this.btnChooseCustomer.Click += new System.EventHandler(this.btnChooseCustomer_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbStatus);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cbStatus, "cbStatus");
            this.cbStatus.Name = "cbStatus";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tbExpert);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // tbExpert
            // 
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // groupBox10
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox10, 2);
            this.groupBox10.Controls.Add(this.dgvProductList);
            this.groupBox10.Controls.Add(this.btnClearProduct);
            this.groupBox10.Controls.Add(this.rbProductOr);
            this.groupBox10.Controls.Add(this.rbProductAnd);
            this.groupBox10.Controls.Add(this.btnDeleteProduct);
            this.groupBox10.Controls.Add(this.btnChooseProduct);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // dgvProductList
            // 
            this.dgvProductList.AllowUserToAddRows = false;
            this.dgvProductList.AllowUserToDeleteRows = false;
            this.dgvProductList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProductList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnGoodTitle});
            resources.ApplyResources(this.dgvProductList, "dgvProductList");
            this.dgvProductList.Name = "dgvProductList";
            this.dgvProductList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvProductList_CellBeginEdit);
            // 
            // columnGoodTitle
            // 
            this.columnGoodTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.columnGoodTitle, "columnGoodTitle");
            this.columnGoodTitle.Name = "columnGoodTitle";
            this.columnGoodTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnClearProduct
            // 
            resources.ApplyResources(this.btnClearProduct, "btnClearProduct");
            this.btnClearProduct.Name = "btnClearProduct";
            this.btnClearProduct.UseVisualStyleBackColor = true;
            this.btnClearProduct.Click += new System.EventHandler(this.btnClearProduct_Click);
            // 
            // rbProductOr
            // 
            resources.ApplyResources(this.rbProductOr, "rbProductOr");
            this.rbProductOr.Name = "rbProductOr";
            this.rbProductOr.TabStop = true;
            this.rbProductOr.UseVisualStyleBackColor = true;
            // 
            // rbProductAnd
            // 
            resources.ApplyResources(this.rbProductAnd, "rbProductAnd");
            this.rbProductAnd.Name = "rbProductAnd";
            this.rbProductAnd.TabStop = true;
            this.rbProductAnd.UseVisualStyleBackColor = true;
            // 
            // btnDeleteProduct
            // 
            resources.ApplyResources(this.btnDeleteProduct, "btnDeleteProduct");
            this.btnDeleteProduct.Name = "btnDeleteProduct";
            this.btnDeleteProduct.UseVisualStyleBackColor = true;
            this.btnDeleteProduct.Click += new System.EventHandler(this.btnDeleteProduct_Click);
            // 
            // btnChooseProduct
            // 
            resources.ApplyResources(this.btnChooseProduct, "btnChooseProduct");
            this.btnChooseProduct.Name = "btnChooseProduct";
            this.btnChooseProduct.UseVisualStyleBackColor = true;
            this.btnChooseProduct.Click += new System.EventHandler(this.btnChooseProduct_Click);
            // 
            // gbProducer
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.gbProducer, 2);
            this.gbProducer.Controls.Add(this.dgvProducerList);
            this.gbProducer.Controls.Add(this.btnClearProducer);
            this.gbProducer.Controls.Add(this.rbProducerOr);
            this.gbProducer.Controls.Add(this.rbProducerAnd);
            this.gbProducer.Controls.Add(this.btnDeleteProducer);
            this.gbProducer.Controls.Add(this.btnChooseProducer);
            resources.ApplyResources(this.gbProducer, "gbProducer");
            this.gbProducer.Name = "gbProducer";
            this.gbProducer.TabStop = false;
            // 
            // dgvProducerList
            // 
            this.dgvProducerList.AllowUserToAddRows = false;
            this.dgvProducerList.AllowUserToDeleteRows = false;
            this.dgvProducerList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProducerList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnWmi});
            resources.ApplyResources(this.dgvProducerList, "dgvProducerList");
            this.dgvProducerList.Name = "dgvProducerList";
            this.dgvProducerList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvProducerList_CellBeginEdit);
            // 
            // ColumnWmi
            // 
            this.ColumnWmi.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnWmi, "ColumnWmi");
            this.ColumnWmi.Name = "ColumnWmi";
            this.ColumnWmi.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnClearProducer
            // 
            resources.ApplyResources(this.btnClearProducer, "btnClearProducer");
            this.btnClearProducer.Name = "btnClearProducer";
            this.btnClearProducer.UseVisualStyleBackColor = true;
            this.btnClearProducer.Click += new System.EventHandler(this.btnClearProducer_Click);
            // 
            // rbProducerOr
            // 
            resources.ApplyResources(this.rbProducerOr, "rbProducerOr");
            this.rbProducerOr.Name = "rbProducerOr";
            this.rbProducerOr.TabStop = true;
            this.rbProducerOr.UseVisualStyleBackColor = true;
            // 
            // rbProducerAnd
            // 
            resources.ApplyResources(this.rbProducerAnd, "rbProducerAnd");
            this.rbProducerAnd.Name = "rbProducerAnd";
            this.rbProducerAnd.TabStop = true;
            this.rbProducerAnd.UseVisualStyleBackColor = true;
            // 
            // btnDeleteProducer
            // 
            resources.ApplyResources(this.btnDeleteProducer, "btnDeleteProducer");
            this.btnDeleteProducer.Name = "btnDeleteProducer";
            this.btnDeleteProducer.UseVisualStyleBackColor = true;
            this.btnDeleteProducer.Click += new System.EventHandler(this.btnDeleteProducer_Click);
            // 
            // btnChooseProducer
            // 
            resources.ApplyResources(this.btnChooseProducer, "btnChooseProducer");
            this.btnChooseProducer.Name = "btnChooseProducer";
            this.btnChooseProducer.UseVisualStyleBackColor = true;
            this.btnChooseProducer.Click += new System.EventHandler(this.btnChooseProducer_Click);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel3, 2);
            this.tableLayoutPanel3.Controls.Add(this.btnPrint, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbContract);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbContract
            // 
            this.cbContract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContract.FormattingEnabled = true;
            resources.ApplyResources(this.cbContract, "cbContract");
            this.cbContract.Name = "cbContract";
            // 
            // FrmSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearch";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmSearch_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProductList)).EndInit();
            this.gbProducer.ResumeLayout(false);
            this.gbProducer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProducerList)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RichTextBox tbCustomer;
        private System.Windows.Forms.Button btnChooseCustomer;
        private System.Windows.Forms.Button btnClearCustomer;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnSenderClear;
        private System.Windows.Forms.RichTextBox tbSender;
        private System.Windows.Forms.Button btnChooseSender;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button btnDeleteProduct;
        private System.Windows.Forms.Button btnChooseProduct;
        private System.Windows.Forms.RadioButton rbProductOr;
        private System.Windows.Forms.RadioButton rbProductAnd;
        private System.Windows.Forms.MaskedTextBox tbRefNoNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoBelmevelNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoYNr;
        private System.Windows.Forms.Button btnClearProduct;
        private System.Windows.Forms.DataGridView dgvProductList;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGoodTitle;
        private System.Windows.Forms.ToolTip ttChoose;
        private System.Windows.Forms.ToolTip ttDelete;
        private System.Windows.Forms.ToolTip ttDeleteAll;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.GroupBox gbProducer;
        private System.Windows.Forms.DataGridView dgvProducerList;
        private System.Windows.Forms.Button btnClearProducer;
        private System.Windows.Forms.RadioButton rbProducerOr;
        private System.Windows.Forms.RadioButton rbProducerAnd;
        private System.Windows.Forms.Button btnDeleteProducer;
        private System.Windows.Forms.Button btnChooseProducer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWmi;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbContract;
    }
}
