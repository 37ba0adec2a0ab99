/*
 * Dialog for editing the descriptive fields of Global.Fsp: Load copies Title through Comments into
 * text boxes and then applies localized text, and Save writes them back and persists them via
 * Global.FspSaveInSingleProj before closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmAbstract : Form
    {
        public frmAbstract()
        {
            InitializeComponent();
        }

        private void frmAbstract_Load(object sender, EventArgs e)
        {
            txtTitle.Text = Global.Fsp.Title;
            txtAuthor.Text = Global.Fsp.Author;
            txtManager.Text = Global.Fsp.Manager;
            txtCompany.Text = Global.Fsp.Company;
            txtCategory.Text = Global.Fsp.Category;
            txtKeywords.Text = Global.Fsp.Keywords;
            txtComments.Text = Global.Fsp.Comments;

            Lang.FormCultureLanguage(this);
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only title is refused and focus returns to it; an accepted
            // title is stored untrimmed.
            if (txtTitle.Text.Trim() == "")
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgTitle", ""));
                txtTitle.Focus();
                return;
            }

            Global.Fsp.Title = txtTitle.Text;
            Global.Fsp.Author = txtAuthor.Text;

            Global.Fsp.Manager = txtManager.Text;
            Global.Fsp.Company = txtCompany.Text;
            Global.Fsp.Category = txtCategory.Text;
            Global.Fsp.Keywords = txtKeywords.Text;
            Global.Fsp.Comments = txtComments.Text;

            Global.FspSaveInSingleProj();

            Close();
        }
    }
}
