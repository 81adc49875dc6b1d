/*
 * Mirrors a ContextMenuStrip's items into a form's Windows system menu through user32 and routes
 * the resulting system commands back to those items. SetForm or FromForm must run first, since
 * every insert and append uses the menu handle they fetch. SetForm also appends the strip's
 * separators and menu items, storing each item's ID in its Tag, and WndProc matches incoming
 * command IDs against those tags.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace SolriRo
{
    // System-menu for forms.

    public class NoSystemMenuException : Exception
    {
        public NoSystemMenuException()
        {
        }
    }

    
        
    public class SystemMenu : ContextMenuStrip
    {

        [DllImport("user32", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "GetSystemMenu", ExactSpelling = true)]
        private static extern IntPtr apiGetSystemMenu(IntPtr WindowHandle, int bReset);

        [DllImport("user32", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "AppendMenuW", ExactSpelling = true)]
        private static extern int apiAppendMenu(IntPtr MenuHandle, int Flags, int NewID, string Item);

        [DllImport("user32", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "InsertMenuW", ExactSpelling = true)]
        private static extern int apiInsertMenu(IntPtr hMenu, int Position, int Flags, int NewId, string Item);


        private IntPtr m_SysMenu = IntPtr.Zero;

        public SystemMenu()
        {
        }


        public void SetForm(Form frm)
        {

            // A reset argument of 0 asks for the modifiable menu rather than restoring the
            // default; a zero handle back means the window has no system menu.
            m_SysMenu = apiGetSystemMenu(frm.Handle, 0);
            if (m_SysMenu == IntPtr.Zero) {
                throw new NoSystemMenuException();
            }

            // IDs count up from 12345, which is 0x3039 and inside the range VerifyItemID accepts,
            // and the Tag copy is what lets WndProc find the item later.
            int id = 12345;
            foreach (ToolStripItem item in Items)
            {
                if (item is ToolStripSeparator)
                    AppendSeparator();
                else if (item is ToolStripMenuItem)
                    AppendMenu((int)(item.Tag = id++), item.Text);
            }

        }

        public bool InsertSeparator(int Pos) {
            return InsertMenu(Pos, ItemFlags.mfSeparator | ItemFlags.mfByPosition, 0, "");
        }

        public bool InsertMenu(int Pos, int ID, string Item) {
            return InsertMenu(Pos, ItemFlags.mfByPosition, ID, Item);
        }

        public bool InsertMenu(int Pos, ItemFlags Flags, int ID, string Item) { 
            return (apiInsertMenu(m_SysMenu, Pos, (int)Flags, ID, Item) != 0);
        }

        public bool AppendSeparator() {

            return(AppendMenu(0, "", ItemFlags.mfSeparator));
        }

        public bool AppendMenu(int ID, string Item) {

            return (AppendMenu(ID, Item, ItemFlags.mfUnchecked));
        }

        public bool AppendMenu(int ID, string Item, ItemFlags Flags) {
            return (apiAppendMenu(m_SysMenu, (int)Flags, ID, Item) != 0);
        }


        public static SystemMenu FromForm(Form Frm) {

            SystemMenu s = new SystemMenu();
            s.m_SysMenu = apiGetSystemMenu(Frm.Handle, 0);

            if (s.m_SysMenu == IntPtr.Zero) {
                throw new NoSystemMenuException();
            }

            return s;
        }

        public static void ResetSystemMenu(Form Frm) {
            // Passing 1 restores the default system menu, dropping items added here.
            apiGetSystemMenu(Frm.Handle, 1);
        }

        public static bool VerifyItemID(int ID) {
            // Accepts 1 through 0xEFFF, since IDs from 0xF000 upward are the system's own
            // commands.
            return (ID < 0xF000 && ID > 0);
        }

        public void WndProc(ref Message msg) {
            // 0x112 is WM_SYSCOMMAND, whose WParam carries the chosen ID; the form has to pass its
            // messages to this method for clicks to reach the items.
            if (msg.Msg == 0x112) {
                int id = msg.WParam.ToInt32();
                foreach (ToolStripItem item in Items) {
                    if (item.Tag != null && (int)item.Tag == id) {
                        item.PerformClick();
                        break;
                    }
                }
            }
        }
    }

}
