/*
 * Wraps one material in a native archive: a slash-separated path, a template id, the archive
 * handle used by the LWHelper calls and a lazily built thumbnail. The path is the key for every
 * LWHelper call and is also split into file, folder and name parts. Edits and creation show modal
 * editor forms and dispose each one after ShowDialog returns. Deletion asks for confirmation and
 * duplication prompts for a new name; both report failures in message boxes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace RenraRen
{
    public class materialitem
    {
        String m_path, m_templateid;
        int m_handle;
        Image m_thumbnail;

        public materialitem(int handle, String path, String templateid)
        {
            m_path = path;
            m_templateid = templateid;
            m_handle = handle;
            Thumbnail = null;
        }

        /// <summary>
        /// Returns true only when the user answers Yes and LADelete succeeds; answering No, or a
        /// failed delete after its error box, returns false.
        /// </summary>
        public bool Delete()
        {
            DialogResult dr = MessageBox.Show(strings.SUREDEL,
                strings.DELMAT, MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            if (dr != DialogResult.Yes)
                return false;

            if (!LWHelper.LADelete(Handle, Path))
            {
                MessageBox.Show(strings.ERRDEL,
                    strings.DELMAT, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return false;
            }

            return true;
        }

        public DialogResult EditFull()
        {
            RenraRen.MaterialEditor editor = new RenraRen.MaterialEditor();

            editor.LoadEditor(GetName(), Path);

            DialogResult dr = editor.ShowDialog();
            // The editor is disposed before its result is checked, so nothing is read from it
            // after ShowDialog.
            editor.Dispose();

            if (dr != DialogResult.OK)
                return dr;

            // A thumbnail never generated is fetched, already edited, when it is first listed.
            IntPtr ptr;
            // The refreshed thumbnail keeps the width and height of the old one.
            if (Thumbnail != null && LWHelper.LAGetThumbnail(Handle, Path, Thumbnail.Size.Width,
                Thumbnail.Size.Height, out ptr))
            {
                Thumbnail = Image.FromHbitmap(ptr);
            }

            return DialogResult.OK;
        }

        public DialogResult EditSimple()
        {
            RenraRen.SimpleMaterialEditor editor =
                new RenraRen.SimpleMaterialEditor();

            if (!editor.LoadEditor(Templateid, GetName(), GetFile(), Path))
                return DialogResult.Abort;

            DialogResult dr = editor.ShowDialog();
            editor.Dispose();

            if (dr != DialogResult.OK)
                return dr;

            // A thumbnail never generated is fetched, already edited, when it is first listed.
            IntPtr ptr;
            if (Thumbnail != null && LWHelper.LAGetThumbnail(Handle, Path, Thumbnail.Size.Width,
                Thumbnail.Size.Height, out ptr))
            {
                Thumbnail = Image.FromHbitmap(ptr);
            }

            return DialogResult.OK;
        }

        public DialogResult NewFromTemplate()
        {
            RenraRen.NewMaterialEditor editor = new RenraRen.NewMaterialEditor();

            if (!editor.LoadEditor(this))
                return DialogResult.Abort;

            DialogResult ret = editor.ShowDialog();
            editor.Dispose();

            return ret;
        }

        public materialitem Duplicate()
        {
            // The copy starts on the source's own path, so the first LAFindMaterial normally finds
            // the source. The rename dialog therefore opens at least once, with no error shown
            // that first time.
            materialitem copy = new materialitem(Handle, Path, Templateid);

            IntPtr ptr;
            bool asked = false;
            while (LWHelper.LAFindMaterial(copy.Handle, copy.Path, out ptr))
            {
                // Only a repeat clash, after the user has already picked a name, shows the
                // already-exists error before prompting again.
                if (asked)
                {
                    MessageBox.Show(strings.MATEXIST,
                        strings.CLONEMAT, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                asked = true;

                // The found path is read and discarded, and the native string is then released.
                Marshal.PtrToStringAnsi(ptr);
                Marshal.FreeBSTR(ptr);

                rename rn = new rename();
                rn.newname = copy.GetName();

                DialogResult dr = rn.ShowDialog();
                if (dr != DialogResult.OK)
                {
                    rn.Dispose();
                    return null;
                }

                copy.SetName(rn.newname);
                rn.Dispose();
                // The copy shares the source's Image object rather than getting a bitmap of its
                // own.
                copy.Thumbnail = Thumbnail;
            }

            // Passing copy.Handle as the destination archive keeps the copy in the same archive as
            // the source.
            if (!LWHelper.LACopy(Handle, Path, copy.GetFolderPath(),
                copy.GetName(), copy.Handle))
            {
                MessageBox.Show(strings.ERRCLONE,
                    strings.CLONEMAT, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return null;
            }

            // Null was returned earlier on cancel or a failed copy; here the renamed copy comes
            // back on the same handle.
            return copy;
        }

        public String GetFile()
        {
            // For "a/b/c/d/e" the parts are a, b, c, d and e, and the file is "c"; a path with
            // fewer than three parts throws IndexOutOfRangeException.
            String[] d = m_path.Split('/');
            return d[2];
        }

        public String GetFolderPath()
        {
            // Keeps the trailing slash, so "a/b/c/d" gives "a/b/c/"; with no slash, LastIndexOf is
            // -1 and the result is empty.
            return m_path.Substring(0, m_path.LastIndexOf('/') + 1);
        }

        public String GetFolderName()
        {
            String[] d = m_path.Split('/');
            // "a/b/c/d/e" has five parts, so its folder is "d"; "a/b/c/e" has four and gives null.
            if (d.Length < 5) /* Not in folders */
                return null;

            return d[d.Length - 2];
        }

        public String GetName()
        {
            String[] d = m_path.Split('/');
            return d[d.Length - 1];
        }

        public void SetName(String newname)
        {
            // Replaces only the last segment, so "a/b/old" with "new" gives "a/b/new"; with no
            // slash, the whole path becomes the new name.
            m_path = m_path.Substring(0, m_path.LastIndexOf('/') + 1) + newname;
        }

        public void GenerateThumbnail(int x, int y)
        {
            // A cached thumbnail is kept even if x and y differ from its size. A failed fetch
            // leaves it null, so the next call tries again.
            if (Thumbnail != null)
                return;

            IntPtr hbitmap;

            if (!LWHelper.LAGetThumbnail(Handle, Path, x, y, out hbitmap))
                return;

            Thumbnail = Image.FromHbitmap(hbitmap);
        }

        public String Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public Image Thumbnail
        {
            get { return m_thumbnail; }
            set { m_thumbnail = value;
            }
        }

        public String Templateid
        {
            get { return m_templateid; }
            set { m_templateid = value; }
        }

        public int Handle
        {
            get { return m_handle; }
        }
    }
}
