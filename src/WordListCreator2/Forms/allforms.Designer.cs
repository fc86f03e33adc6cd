namespace WordListCreator2.Forms
{
    partial class AllForms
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 390);
            this.Name = "AllForms";
            this.Text = "AllForms";
            this.Load += new System.EventHandler(this.AllForms_Load);
            this.ResumeLayout(false);
        }
    }
}
