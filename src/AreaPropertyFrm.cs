/*
 * Dialog that edits a DrawArea's canvas size and grid settings. Load copies the area's current
 * values into the spinners and check box. OK writes them back and redraws. CLOSE only redraws and
 * closes the form. InitialDrawArea must hand in the DrawArea before the form is shown, because
 * Load reads from that field directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RenleVan
{
	public class AreaPropertyFrm:System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.NumericUpDown GridHeightBox;
		private System.Windows.Forms.NumericUpDown AreaHeightUPDNBox;
		private System.Windows.Forms.NumericUpDown AreaWidthUPDNBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.CheckBox GridCheckBox;
		private System.Windows.Forms.NumericUpDown gridWidthBox;
		private DrawArea drawArea;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AreaPropertyFrm()
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器來修改此
		/// 方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.AreaHeightUPDNBox = new System.Windows.Forms.NumericUpDown();
			this.AreaWidthUPDNBox = new System.Windows.Forms.NumericUpDown();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.GridHeightBox = new System.Windows.Forms.NumericUpDown();
			this.GridCheckBox = new System.Windows.Forms.CheckBox();
			this.gridWidthBox = new System.Windows.Forms.NumericUpDown();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AreaHeightUPDNBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AreaWidthUPDNBox)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridHeightBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridWidthBox)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(29, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "Height";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.AreaHeightUPDNBox);
			this.groupBox1.Controls.Add(this.AreaWidthUPDNBox);
			this.groupBox1.Location = new System.Drawing.Point(38, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 94);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Diagram";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(29, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 26);
			this.label2.TabIndex = 0;
			this.label2.Text = "Width";
			// 
			// AreaHeightUPDNBox
			// 
			this.AreaHeightUPDNBox.Location = new System.Drawing.Point(96, 26);
			this.AreaHeightUPDNBox.Maximum = new System.Decimal(new int[] {
																			  10000,
																			  0,
																			  0,
																			  0});
			this.AreaHeightUPDNBox.Minimum = new System.Decimal(new int[] {
																			  500,
																			  0,
																			  0,
																			  0});
			this.AreaHeightUPDNBox.Name = "AreaHeightUPDNBox";
			this.AreaHeightUPDNBox.Size = new System.Drawing.Size(77, 21);
			this.AreaHeightUPDNBox.TabIndex = 1;
			this.AreaHeightUPDNBox.Value = new System.Decimal(new int[] {
																			500,
																			0,
																			0,
																			0});
			// 
			// AreaWidthUPDNBox
			// 
			this.AreaWidthUPDNBox.Location = new System.Drawing.Point(96, 60);
			this.AreaWidthUPDNBox.Maximum = new System.Decimal(new int[] {
																			 10000,
																			 0,
																			 0,
																			 0});
			this.AreaWidthUPDNBox.Minimum = new System.Decimal(new int[] {
																			 500,
																			 0,
																			 0,
																			 0});
			this.AreaWidthUPDNBox.Name = "AreaWidthUPDNBox";
			this.AreaWidthUPDNBox.Size = new System.Drawing.Size(77, 21);
			this.AreaWidthUPDNBox.TabIndex = 1;
			this.AreaWidthUPDNBox.Value = new System.Decimal(new int[] {
																		   500,
																		   0,
																		   0,
																		   0});
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.GridHeightBox);
			this.groupBox2.Controls.Add(this.GridCheckBox);
			this.groupBox2.Controls.Add(this.gridWidthBox);
			this.groupBox2.Location = new System.Drawing.Point(38, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(240, 69);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Grid";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(144, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(10, 17);
			this.label3.TabIndex = 2;
			this.label3.Text = "x";
			// 
			// GridHeightBox
			// 
			this.GridHeightBox.Location = new System.Drawing.Point(86, 26);
			this.GridHeightBox.Maximum = new System.Decimal(new int[] {
																		   20,
																		   0,
																		   0,
																		   0});
			this.GridHeightBox.Name = "GridHeightBox";
			this.GridHeightBox.Size = new System.Drawing.Size(48, 21);
			this.GridHeightBox.TabIndex = 1;
			// 
			// GridCheckBox
			// 
			this.GridCheckBox.Location = new System.Drawing.Point(19, 26);
			this.GridCheckBox.Name = "GridCheckBox";
			this.GridCheckBox.Size = new System.Drawing.Size(67, 26);
			this.GridCheckBox.TabIndex = 0;
			this.GridCheckBox.Text = "Snap";
			// 
			// gridWidthBox
			// 
			this.gridWidthBox.Location = new System.Drawing.Point(173, 26);
			this.gridWidthBox.Maximum = new System.Decimal(new int[] {
																		  20,
																		  0,
																		  0,
																		  0});
			this.gridWidthBox.Name = "gridWidthBox";
			this.gridWidthBox.Size = new System.Drawing.Size(48, 21);
			this.gridWidthBox.TabIndex = 1;
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(58, 198);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(86, 26);
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location = new System.Drawing.Point(173, 198);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(86, 26);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "CLOSE";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// AreaPropertyFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(304, 238);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.CancelBtn);
			this.Name = "AreaPropertyFrm";
			this.Text = "AreaPropertyFrm";
			this.Load += new System.EventHandler(this.AreaPropertyFrm_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AreaHeightUPDNBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AreaWidthUPDNBox)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridHeightBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridWidthBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//顯示DrawArea目前的Property
		private void AreaPropertyFrm_Load(object sender, System.EventArgs e)
		{
			getDrawAreaSize();
			drawArea.Refresh();
		}

		//取得DrawArea目前的Property
		private void getDrawAreaSize()
		{
			GridCheckBox.Checked=drawArea.ShowGrid;
			// Setting a NumericUpDown Value outside its Minimum and Maximum throws. The form
			// therefore loads only when the area's height and width are between 500 and 10000 and
			// each grid dimension is between 0 and 20.
			GridHeightBox.Value=drawArea.GridSize.Height;
			gridWidthBox.Value=drawArea.GridSize.Width;
			AreaHeightUPDNBox.Value=drawArea.ClipHeight;
			AreaWidthUPDNBox.Value=drawArea.ClipWidth; 
		}

		//按下OK Button
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// OK applies the values but leaves the dialog open. Closing afterwards does not undo
			// changes that were already applied.
			SetValues();
		}

		//設定DrawArea的Property
		public void InitialDrawArea(DrawArea da)
		{
			drawArea=da;
		}

		//按下Cancel Button
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			drawArea.Refresh();
			this.Close();
		}

		//當按下OK鈕後更改DrawArea的Property
		private void SetValues()
		{
			drawArea.ShowGrid=GridCheckBox.Checked;
			drawArea.ClipHeight=(int)AreaHeightUPDNBox.Value;
			drawArea.ClipWidth=(int)AreaWidthUPDNBox.Value;
			// Size takes the width first, so the width box feeds the first argument even though
			// the boxes are laid out as height x width.
			drawArea.GridSize=new Size((int)gridWidthBox.Value,(int)GridHeightBox.Value);
			drawArea.Refresh();
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
