using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ScarToExe
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class MainWindow : System.Windows.Forms.Form
	{
		//Das UserControl überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		//Wird vom Windows Form-Designer benötigt.
		private System.ComponentModel.IContainer components;

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.btnScript = new System.Windows.Forms.Button();
			this.txtScript = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.btnCompile = new System.Windows.Forms.Button();
			this.btnIcon = new System.Windows.Forms.Button();
			this.txtIcon = new System.Windows.Forms.TextBox();
			this.lblIcon = new System.Windows.Forms.Label();
			this.chPassword = new System.Windows.Forms.CheckBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
            //
            //btnScript
            //
            this.btnScript.Location = new System.Drawing.Point(334, 31);
			this.btnScript.Name = "btnScript";
			this.btnScript.Size = new System.Drawing.Size(75, 23);
			this.btnScript.TabIndex = 5;
			this.btnScript.Text = "...";
			this.btnScript.UseVisualStyleBackColor = true;
            //
            //txtScript
            //
            this.txtScript.Location = new System.Drawing.Point(15, 32);
			this.txtScript.Name = "txtScript";
			this.txtScript.Size = new System.Drawing.Size(313, 23);
			this.txtScript.TabIndex = 4;
            //
            //Label2
            //
            this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(12, 13);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(48, 15);
			this.Label2.TabIndex = 3;
			this.Label2.Text = "SCRIPT:";
            //
            //btnCompile
            //
            this.btnCompile.Location = new System.Drawing.Point(289, 109);
			this.btnCompile.Name = "btnCompile";
			this.btnCompile.Size = new System.Drawing.Size(126, 23);
			this.btnCompile.TabIndex = 12;
			this.btnCompile.Text = "ScarToExe";
			this.btnCompile.UseVisualStyleBackColor = true;
            //
            //btnIcon
            //
            this.btnIcon.Location = new System.Drawing.Point(334, 76);
			this.btnIcon.Name = "btnIcon";
			this.btnIcon.Size = new System.Drawing.Size(75, 23);
			this.btnIcon.TabIndex = 15;
			this.btnIcon.Text = "...";
			this.btnIcon.UseVisualStyleBackColor = true;
            //
            //txtIcon
            //
            this.txtIcon.Location = new System.Drawing.Point(15, 77);
			this.txtIcon.Name = "txtIcon";
			this.txtIcon.Size = new System.Drawing.Size(313, 23);
			this.txtIcon.TabIndex = 14;
            //
            //lblIcon
            //
            this.lblIcon.AutoSize = true;
            this.lblIcon.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblIcon.Location = new System.Drawing.Point(12, 58);
			this.lblIcon.Name = "lblIcon";
			this.lblIcon.Size = new System.Drawing.Size(39, 15);
			this.lblIcon.TabIndex = 13;
			this.lblIcon.Text = "ICON:";
            //
            //chPassword
            //
            this.chPassword.AutoSize = true;
			this.chPassword.Location = new System.Drawing.Point(15, 107);
			this.chPassword.Name = "chPassword";
			this.chPassword.Size = new System.Drawing.Size(76, 19);
			this.chPassword.TabIndex = 16;
			this.chPassword.Text = "password";
			this.chPassword.UseVisualStyleBackColor = true;
            //
            //txtPassword
            //
            this.txtPassword.Location = new System.Drawing.Point(97, 105);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(121, 23);
			this.txtPassword.TabIndex = 17;
            //
            //MainWindow
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(427, 144);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chPassword);
			this.Controls.Add(this.btnIcon);
			this.Controls.Add(this.txtIcon);
			this.Controls.Add(this.lblIcon);
			this.Controls.Add(this.btnCompile);
			this.Controls.Add(this.btnScript);
			this.Controls.Add(this.txtScript);
			this.Controls.Add(this.Label2);
			this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MainWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ScarToExe 0.1.0.0 by Rensadex";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Button _btnScript;

		internal virtual Button btnScript
		{
			[DebuggerNonUserCode()]
			get { return _btnScript; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set
			{
				EventHandler value2 = btnScript_Click;
				if (_btnScript != null)
				{
					_btnScript.Click -= value2;
				}
				_btnScript = value;
				if (_btnScript != null)
				{
					_btnScript.Click += value2;
				}
			}
		}

		private TextBox _txtScript;

		internal virtual TextBox txtScript
		{
			[DebuggerNonUserCode()]
			get { return _txtScript; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set { _txtScript = value; }
		}

		private Label _Label2;

		internal virtual Label Label2
		{
			[DebuggerNonUserCode()]
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set { _Label2 = value; }
		}

		private Button _btnCompile;

		internal virtual Button btnCompile
		{
			[DebuggerNonUserCode()]
			get { return _btnCompile; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set
			{
				EventHandler value2 = btnCompile_Click;
				if (_btnCompile != null)
				{
					_btnCompile.Click -= value2;
				}
				_btnCompile = value;
				if (_btnCompile != null)
				{
					_btnCompile.Click += value2;
				}
			}
		}

		private Button _btnIcon;

		internal virtual Button btnIcon
		{
			[DebuggerNonUserCode()]
			get { return _btnIcon; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set
			{
				EventHandler value2 = btnIcon_Click;
				if (_btnIcon != null)
				{
					_btnIcon.Click -= value2;
				}
				_btnIcon = value;
				if (_btnIcon != null)
				{
					_btnIcon.Click += value2;
				}
			}
		}

		private TextBox _txtIcon;

		internal virtual TextBox txtIcon
		{
			[DebuggerNonUserCode()]
			get { return _txtIcon; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set { _txtIcon = value; }
		}

		private Label _lblIcon;

		internal virtual Label lblIcon
		{
			[DebuggerNonUserCode()]
			get { return _lblIcon; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set { _lblIcon = value; }
		}

		private CheckBox _chPassword;

		internal virtual CheckBox chPassword
		{
			[DebuggerNonUserCode()]
			get { return _chPassword; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set
			{
				EventHandler value2 = chPassword_CheckedChanged;
				if (_chPassword != null)
				{
					_chPassword.CheckedChanged -= value2;
				}
				_chPassword = value;
				if (_chPassword != null)
				{
					_chPassword.CheckedChanged += value2;
				}
			}
		}

		private TextBox _txtPassword;

		internal virtual TextBox txtPassword
		{
			[DebuggerNonUserCode()]
			get { return _txtPassword; }
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
			set { _txtPassword = value; }
		}
	}
}
