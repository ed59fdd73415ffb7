namespace VellaTro
{
    partial class Form1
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
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.kaydetButton = new System.Windows.Forms.Button();
            this.okcListBox = new System.Windows.Forms.ListBox();
            this.odemePanel = new System.Windows.Forms.Panel();
            this.ticketGrid = new System.Windows.Forms.DataGridView();
            this.orderGrid = new System.Windows.Forms.DataGridView();
            this.nakitButton = new System.Windows.Forms.Button();
            this.krediKartiButton = new System.Windows.Forms.Button();
            this.yemekCekiButton = new System.Windows.Forms.Button();
            this.durumLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ticketGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderGrid)).BeginInit();
            this.odemePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(12, 12);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(300, 400);
            this.propertyGrid1.TabIndex = 0;
            // 
            // kaydetButton
            // 
            this.kaydetButton.Location = new System.Drawing.Point(12, 418);
            this.kaydetButton.Name = "kaydetButton";
            this.kaydetButton.Size = new System.Drawing.Size(300, 30);
            this.kaydetButton.TabIndex = 1;
            this.kaydetButton.Text = "Kaydet";
            this.kaydetButton.Click += new System.EventHandler(this.kaydetButton_Click);
            // 
            // okcListBox
            // 
            this.okcListBox.Location = new System.Drawing.Point(12, 454);
            this.okcListBox.Name = "okcListBox";
            this.okcListBox.Size = new System.Drawing.Size(300, 82);
            this.okcListBox.TabIndex = 2;
            // 
            // odemePanel
            // 
            this.odemePanel.Controls.Add(this.ticketGrid);
            this.odemePanel.Controls.Add(this.orderGrid);
            this.odemePanel.Controls.Add(this.nakitButton);
            this.odemePanel.Controls.Add(this.krediKartiButton);
            this.odemePanel.Controls.Add(this.yemekCekiButton);
            this.odemePanel.Enabled = false;
            this.odemePanel.Location = new System.Drawing.Point(324, 12);
            this.odemePanel.Name = "odemePanel";
            this.odemePanel.Size = new System.Drawing.Size(560, 524);
            this.odemePanel.TabIndex = 3;
            // 
            // ticketGrid
            // 
            this.ticketGrid.AllowUserToAddRows = false;
            this.ticketGrid.Location = new System.Drawing.Point(0, 0);
            this.ticketGrid.MultiSelect = false;
            this.ticketGrid.Name = "ticketGrid";
            this.ticketGrid.ReadOnly = true;
            this.ticketGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ticketGrid.Size = new System.Drawing.Size(560, 220);
            this.ticketGrid.TabIndex = 0;
            this.ticketGrid.SelectionChanged += new System.EventHandler(this.ticketGrid_SelectionChanged);
            // 
            // orderGrid
            // 
            this.orderGrid.AllowUserToAddRows = false;
            this.orderGrid.Location = new System.Drawing.Point(0, 226);
            this.orderGrid.Name = "orderGrid";
            this.orderGrid.ReadOnly = true;
            this.orderGrid.Size = new System.Drawing.Size(560, 250);
            this.orderGrid.TabIndex = 1;
            // 
            // nakitButton
            // 
            this.nakitButton.Location = new System.Drawing.Point(0, 484);
            this.nakitButton.Name = "nakitButton";
            this.nakitButton.Size = new System.Drawing.Size(180, 40);
            this.nakitButton.TabIndex = 2;
            this.nakitButton.Text = "Nakit";
            this.nakitButton.Click += new System.EventHandler(this.nakitButton_Click);
            // 
            // krediKartiButton
            // 
            this.krediKartiButton.Location = new System.Drawing.Point(190, 484);
            this.krediKartiButton.Name = "krediKartiButton";
            this.krediKartiButton.Size = new System.Drawing.Size(180, 40);
            this.krediKartiButton.TabIndex = 3;
            this.krediKartiButton.Text = "Kredi Kartı";
            this.krediKartiButton.Click += new System.EventHandler(this.krediKartiButton_Click);
            // 
            // yemekCekiButton
            // 
            this.yemekCekiButton.Location = new System.Drawing.Point(380, 484);
            this.yemekCekiButton.Name = "yemekCekiButton";
            this.yemekCekiButton.Size = new System.Drawing.Size(180, 40);
            this.yemekCekiButton.TabIndex = 4;
            this.yemekCekiButton.Text = "Yemek Çeki";
            this.yemekCekiButton.Click += new System.EventHandler(this.yemekCekiButton_Click);
            // 
            // durumLabel
            // 
            this.durumLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.durumLabel.Location = new System.Drawing.Point(0, 546);
            this.durumLabel.Name = "durumLabel";
            this.durumLabel.Size = new System.Drawing.Size(896, 40);
            this.durumLabel.TabIndex = 4;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(896, 586);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.kaydetButton);
            this.Controls.Add(this.okcListBox);
            this.Controls.Add(this.odemePanel);
            this.Controls.Add(this.durumLabel);
            this.Name = "Form1";
            this.Text = "VellaTro";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ticketGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderGrid)).EndInit();
            this.odemePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGrid1;
        internal System.Windows.Forms.Button kaydetButton;
        internal System.Windows.Forms.ListBox okcListBox;
        internal System.Windows.Forms.Panel odemePanel;
        internal System.Windows.Forms.DataGridView ticketGrid;
        internal System.Windows.Forms.DataGridView orderGrid;
        internal System.Windows.Forms.Button nakitButton;
        internal System.Windows.Forms.Button krediKartiButton;
        internal System.Windows.Forms.Button yemekCekiButton;
        internal System.Windows.Forms.Label durumLabel;
    }
}
