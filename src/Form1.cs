/*
 * Runs the photo-selection step of the frame, sharing its results with the other forms through
 * static GlobalClass fields. The first Paint hides this form and shows Start_Form instead. Later
 * paints choose the picker by OS major version: below 5, an embedded DocumentList panel is sized
 * to the form and shown; from 5 up, the system picture dialog opens. Either path ends in
 * load_pic_to_s2, which records the chosen file and hands control to Form2.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Mobile_Photo_Frame
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel WM2003_SHOW_PANEL;
        private Microsoft.WindowsCE.Forms.DocumentList documentList1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;

        int Def_width;

        int Current_OSver;

        bool first_show;

        public Form1()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the file-list panel hidden; Form1_Paint makes it visible and resizes it only on
        /// older systems.
        /// </summary>
        private void InitializeComponent()
        {
            this.WM2003_SHOW_PANEL = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.documentList1 = new Microsoft.WindowsCE.Forms.DocumentList();
            this.WM2003_SHOW_PANEL.SuspendLayout();
            this.SuspendLayout();
            // 
            // WM2003_SHOW_PANEL
            // 
            this.WM2003_SHOW_PANEL.Controls.Add(this.panel1);
            this.WM2003_SHOW_PANEL.Controls.Add(this.label1);
            this.WM2003_SHOW_PANEL.Controls.Add(this.documentList1);
            this.WM2003_SHOW_PANEL.Location = new System.Drawing.Point(3, 3);
            this.WM2003_SHOW_PANEL.Name = "WM2003_SHOW_PANEL";
            this.WM2003_SHOW_PANEL.Size = new System.Drawing.Size(100, 100);
            this.WM2003_SHOW_PANEL.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 1);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(217, 204, 192);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 18);
            this.label1.Text = "0, 0";
            // 
            // documentList1
            // 
            this.documentList1.Dock = System.Windows.Forms.DockStyle.None;
            this.documentList1.Filter = "*.jpg|*.jpg;*.gif;*.bmp|jpg(*.jpg)|*.jpg|gif(*.gif)|*.gif|bmp(*.bmp)|*.bmp";
            this.documentList1.Location = new System.Drawing.Point(0, 19);
            this.documentList1.Name = "documentList1";
            this.documentList1.SelectedDirectory = "";
            this.documentList1.Size = new System.Drawing.Size(240, 275);
            this.documentList1.TabIndex = 0;
            this.documentList1.DocumentActivated += new Microsoft.WindowsCE.Forms.DocumentListEventHandler(documentList1_DocumentActivated);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.WM2003_SHOW_PANEL);
            this.Name = "Form1";
            this.Text = "Select a photo";
            this.Load += new System.EventHandler(Form1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.WM2003_SHOW_PANEL.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Clearing Menu leaves the form with no menu bar.
            this.Menu = null;

            GlobalClass.Pic_mix_times = 1.0;


            GlobalClass.Step1 = this;

            GlobalClass.Step2_is_renew = true;

            // Takes the folder holding the first module of this assembly, that is, the program's
            // own directory.
            GlobalClass.currentdir = System.IO.Path.GetDirectoryName(this.GetType().Assembly.GetModules()[0].FullyQualifiedName);
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            Current_OSver = osInfo.Version.Major;


        }


        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // first_show starts false, so the first paint only swaps to Start_Form and returns
            // without opening any picker.
            if (!first_show)
            {
                this.Hide();
                Start_Form SF = new Start_Form();
                SF.Show();
                first_show = true ;
                return;
            }
            if (Current_OSver < 5)
            {
                // When the width equals Def_width, this paint skips the panel layout.
                if (Def_width == this.Width)
                    return;


                 WM2003_SHOW_PANEL.Update();
                WM2003_SHOW_PANEL.Visible = true;
                WM2003_SHOW_PANEL.Left = 0;
                WM2003_SHOW_PANEL.Top = 0;
                WM2003_SHOW_PANEL.Width = this.Width;
                WM2003_SHOW_PANEL.Height = this.Height;

                panel1.Width = this.Width;
                label1.Width = this.Width;
                documentList1.Width = this.Width;
                // The list fills the height below its top; for example, a form 294 high and a list
                // top of 19 give 275.
                documentList1.Height = this.Height - documentList1.Top;

            }
            if (Current_OSver >= 5)
            {
                Microsoft.WindowsMobile.Forms.SelectPictureDialog OpenPictureDialog1 = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();

                OpenPictureDialog1.Title = "Please select a photo";

                OpenPictureDialog1.CameraAccess = true;
                OpenPictureDialog1.Filter = "jpg|*.jpg;*.gif;*.bmp|jpg(*.jpg)|*.jpg|gif(*.gif)|*.gif|bmp(*.bmp)|*.bmp";

                // This runs on each later paint, so the dialog opens again whenever the form
                // repaints.
                OpenPictureDialog1.ShowDialog();


                // An empty FileName means nothing was chosen, so the form minimizes instead of
                // going on to Form2.
                if (OpenPictureDialog1.FileName.Length==0)
                {
                    OpenPictureDialog1.Dispose();
                    ShowWindow(this.Handle, SW_MINIMIZE);
                    return;
                }

                load_pic_to_s2(OpenPictureDialog1.FileName);
                OpenPictureDialog1.Dispose();
            }

        }

        private void documentList1_DocumentActivated(object sender, Microsoft.WindowsCE.Forms.DocumentListEventArgs e)
        {
            load_pic_to_s2(e.Path);
        }

        /// <summary>
        /// Sets the GlobalClass fields before Form2 is created, then hides this form and shows
        /// Form2.
        /// </summary>
        private void load_pic_to_s2(string ori_filename)
        {

            GlobalClass.Step2_is_renew = true;
            GlobalClass.ori_filename = ori_filename;



            this.Hide();

            Form2 SForm = new Form2();

            SForm.Show();
        }

        private void Form1_Closed(object sender, System.EventArgs e)
        {

        }
        //最小化窗口


        [DllImport("coredll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);


        const int SW_MINIMIZE = 6;

        private void menuItem1_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {

        }



    }//end class
}
