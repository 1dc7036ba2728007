/*
 * Shows and edits the file attachments of one document. The host puts a tb_AttachFile table into
 * StorateStrategy.AttachmentStorage and calls DoBindDataSource, and the grid then lists its rows.
 * In edit mode, the add and delete buttons change that table and raise OnPostAttachmentData with
 * it, so the host can save it. A file's bytes live in the FileBody column, and 另存为 writes them
 * from the selected row back to disk. SetEditMode and SetViewMode switch only add and delete on
 * and off, so 另存为 stays usable in both modes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Common;
using Models;
namespace Library.UserControls
{
    /// <summary>Receives the attachment table after files were added or removed.</summary>
    public delegate void PostAttachmentDataHandler(object data);

    /// <summary>Where the attachments of the shown document are kept: a tb_AttachFile table.</summary>
    public class AttachmentStorateStrategy
    {
        public DataTable AttachmentStorage { get; set; }
    }

    /// <summary>
    /// 附件: lists the files attached to a document (tb_AttachFile rows, the file's content in
    /// FileBody); in edit mode files can be added and removed, and OnPostAttachmentData passes the
    /// changed table on for saving. 另存为 writes a file back to disk.
    /// </summary>
    public class ucAttachment : UserControl
    {
        private readonly DataGridView gcFiles = new DataGridView();
        private readonly Button btnAdd = new Button();
        private readonly Button btnDelete = new Button();
        private readonly Button btnSaveAs = new Button();
        /// <summary>
        /// This object is created once and never replaced; hosts only set its AttachmentStorage, so
        /// DoBindDataSource must run again after a new table is assigned.
        /// </summary>
        private readonly AttachmentStorateStrategy _StorateStrategy = new AttachmentStorateStrategy();

        public event PostAttachmentDataHandler OnPostAttachmentData;

        public ucAttachment()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            btnAdd.Text = "添加附件";
            btnDelete.Text = "删除附件";
            btnSaveAs.Text = "另存为";
            btnAdd.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                    if (dialog.ShowDialog() == DialogResult.OK) AddFile(dialog.FileName);
            };
            btnDelete.Click += delegate { DeleteFile(); };
            btnSaveAs.Click += delegate { SaveFileAs(); };
            buttons.Controls.AddRange(new Control[] { btnAdd, btnDelete, btnSaveAs });
            gcFiles.Dock = DockStyle.Fill;
            gcFiles.ReadOnly = true;
            gcFiles.AllowUserToAddRows = false;
            // Columns are not generated from the table, so FileBody and any other field not added
            // below stays hidden.
            gcFiles.AutoGenerateColumns = false;
            gcFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AddColumn(tb_AttachFile.FileName, "文件名", 220);
            AddColumn(tb_AttachFile.FileSize, "大小", 80);
            AddColumn(tb_AttachFile.CreatedBy, "上传人", 80);
            AddColumn(tb_AttachFile.CreationDate, "上传时间", 130);
            Controls.Add(gcFiles);
            // The grid is added before the top-docked button bar, so docking lays out the bar
            // first and the grid fills the space left below it.
            Controls.Add(buttons);
            SetViewMode();
        }

        private void AddColumn(string field, string caption, int width)
        {
            gcFiles.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = field, HeaderText = caption, Width = width });
        }

        public AttachmentStorateStrategy StorateStrategy
        {
            get { return _StorateStrategy; }
        }

        /// <summary>Shows the rows of StorateStrategy.AttachmentStorage.</summary>
        public void DoBindDataSource()
        {
            gcFiles.DataSource = _StorateStrategy.AttachmentStorage;
        }

        public void SetViewMode()
        {
            btnAdd.Enabled = false;
            btnDelete.Enabled = false;
        }

        public void SetEditMode()
        {
            btnAdd.Enabled = true;
            btnDelete.Enabled = true;
        }

        /// <summary>Attaches the file at path to the shown document.</summary>
        public void AddFile(string path)
        {
            DataTable files = _StorateStrategy.AttachmentStorage;
            // Without a table, nothing is added and no event is raised. A file that can't be read
            // throws from ReadAllBytes before any row is made.
            if (files == null) return;
            byte[] data = File.ReadAllBytes(path);
            DataRow row = files.NewRow();
            row[tb_AttachFile.FileTitle] = Path.GetFileNameWithoutExtension(path);
            row[tb_AttachFile.FileName] = Path.GetFileName(path);
            row[tb_AttachFile.FileExt] = Path.GetExtension(path);
            // The size is in bytes, so a 2048-byte file stores 2048.
            row[tb_AttachFile.FileSize] = data.Length;
            row[tb_AttachFile.FileBody] = data;
            // With no signed-in user, the uploader is stored as an empty string.
            row[tb_AttachFile.CreatedBy] = Loginer.CurrentUser == null ? "" : Loginer.CurrentUser.Account;
            row[tb_AttachFile.CreationDate] = DateTime.Now;
            files.Rows.Add(row);
            if (OnPostAttachmentData != null) OnPostAttachmentData(files);
        }

        private DataRow SelectedRow
        {
            // No current row, or a row without a bound item, gives null, which the delete and
            // save-as actions treat as nothing selected.
            get { return gcFiles.CurrentRow == null || gcFiles.CurrentRow.DataBoundItem == null ? null : ((DataRowView)gcFiles.CurrentRow.DataBoundItem).Row; }
        }

        private void DeleteFile()
        {
            DataRow row = SelectedRow;
            if (row == null) return;
            // A saved row is only marked Deleted, so the posted table still carries it for saving;
            // a row added since the last accept is removed outright.
            row.Delete();
            if (OnPostAttachmentData != null) OnPostAttachmentData(_StorateStrategy.AttachmentStorage);
        }

        private void SaveFileAs()
        {
            DataRow row = SelectedRow;
            // Only a row whose FileBody holds bytes can be written out; a row with a DBNull body
            // is skipped silently.
            if (row == null || !(row[tb_AttachFile.FileBody] is byte[])) return;
            using (SaveFileDialog dialog = new SaveFileDialog { FileName = ConvertEx.ToString(row[tb_AttachFile.FileName]) })
                if (dialog.ShowDialog() == DialogResult.OK) File.WriteAllBytes(dialog.FileName, (byte[])row[tb_AttachFile.FileBody]);
        }
    }
}
