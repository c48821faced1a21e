using System;
using System.Windows.Forms;
using mirabyte.Mobile.TouchControls2;

namespace GooTranslate2
{
    /// <summary>
    /// Pop-up list of the program's icons, opened by Menu > Choose Icon. A tap on a row makes that
    /// icon the icon of the open main window and closes the form. Cancel closes it and changes
    /// nothing.
    /// </summary>
    public class Icon : AlphaForm
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private mirabyte.Mobile.TouchControls2.TouchListBox iconList;
        private System.Windows.Forms.MenuItem menuItem1;

        public Icon()
        {
            InitializeComponent();
            initIconList();
        }

        //the rows are the icons kept in the resources, with the same row
        //sizes as the languages list
        private void initIconList()
        {
            bool isSmallerResolution = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320;
            addIconItem("Icon 1", GooTranslate2.Properties.Resources.icon1, isSmallerResolution);
            addIconItem("Icon 2", GooTranslate2.Properties.Resources.icon2, isSmallerResolution);
            iconList.UpdateList();
        }

        private void addIconItem(string text, System.Drawing.Icon icon, bool isSmallerResolution)
        {
            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(iconList);
            item.Height = isSmallerResolution ? 36 : 86;
            item.Text = text;
            item.Tag = icon;
            item.TextPosition.LeftSpace = isSmallerResolution ? 36 : 96;
            item.ShowRightIcon = true;
            item.OnItemClick += icon_OnItemClick;
            iconList.Items.Add(item);
        }

        private void icon_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            System.Drawing.Icon icon = (System.Drawing.Icon)((TouchListDefaultItem)sender).Tag;
            foreach (Form form in Application.OpenForms)
            {
                if (form is Form1)
                    form.Icon = icon;
            }
            this.Close();
        }

        /// <summary>
        /// The Cancel menu item.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.iconList = new mirabyte.Mobile.TouchControls2.TouchListBox();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // iconList
            // 
            this.iconList.CacheDistance = 1000;
            this.iconList.Location = new System.Drawing.Point(9, 40);
            this.iconList.Name = "iconList";
            this.iconList.ScrollBarColor = System.Drawing.Color.Gray;
            this.iconList.SelectedIndex = -1;
            this.iconList.SelectionTimerInterval = 200;
            this.iconList.Size = new System.Drawing.Size(463, 457);
            this.iconList.TabIndex = 1;
            this.iconList.UseCache = true;
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Cancel";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // Icon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.iconList);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Icon";
            this.Text = "Choose Icon";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
