/*
 * Declares the managed entry points into lwhelper.dll, plus a three-value enum. The calls form a
 * pair that takes no handle, an LA group keyed by the integer LAOpen returns, and an ME group
 * keyed by the integer MEOpen returns. All of them use Cdecl and pass String arguments as ANSI
 * char pointers. Native strings come back as IntPtr, which the caller must convert and release.
 */
using System;
using System.Runtime.InteropServices;

namespace RenraRen
{
    /// <summary>
    /// The members have no explicit values, so Model, Color and Layer are 0, 1 and 2.
    /// </summary>
    public enum mode
    {
        Model,
        Color,
        Layer
    };

    /// <summary>
    /// Every import sets ExactSpelling, so the runtime binds the exact export name and never tries
    /// an A- or W-suffixed variant.
    /// </summary>
    static class LWHelper
    {
        /// <summary>
        /// The bool return uses default marshalling, a four-byte Win32 BOOL in which any nonzero
        /// value reads as true.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool InitLW(String dirName);

        /// <summary>
        /// Takes and returns nothing, so it acts on no particular LA or ME handle.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern void UninitLW();

        /// <summary>
        /// The returned int is the handle that every LA call below takes as its first argument.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern int LAOpen(String file, String geomfile);

        /// <summary>
        /// Yields no item itself. LAGetNextMaterial takes no position argument, so the walk
        /// position must be kept natively under the handle.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAGetFirstMaterial(
            int handle,
            String startpath);

        /// <summary>
        /// The three out pointers reference native strings rather than managed Strings, so the
        /// caller converts each one before use.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAGetNextMaterial(
            int handle,
            out IntPtr name,
            out IntPtr path,
            out IntPtr templatexml);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAGetFirstFolder(int handle);

        /// <summary>
        /// Returns name and path as native pointers, in the same way LAGetNextMaterial does.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAGetNextFolder(
            int handle,
            out IntPtr name,
            out IntPtr path);

        /// <summary>
        /// materialitem.Delete passes its own Path here and treats false as a failed delete,
        /// showing an error box.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LADelete(
            int handle,
            String path);

        /// <summary>
        /// materialitem.Duplicate passes the destination folder with its trailing slash and the new
        /// name. It also passes the copy's Handle as externalarchive, which is the same value as
        /// the source handle.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LACopy(
            int handle,
            String sourcepath,
            String destfolder,
            String destname,
            int externalarchive);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LACreateFolder(
            int handle,
            String szFolderName);

        /// <summary>
        /// materialitem.Duplicate treats true as a name clash. It reads path with
        /// Marshal.PtrToStringAnsi and releases it with Marshal.FreeBSTR before asking for another
        /// name.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAFindMaterial(
            int handle,
            String search,
            out IntPtr path);

        /// <summary>
        /// Unlike LAFindMaterial, it hands back no path, only whether the lookup succeeded.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAFindFolder(
            int handle,
            String folder);

        /// <summary>
        /// The IntPtr return is a native string that the caller must convert; it is not marshalled
        /// as a String.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr LAGetMaterialNameFromPath(
            int handle,
            String path);

        /// <summary>
        /// On success, hbitmap is a GDI bitmap handle, and materialitem builds a managed Image from
        /// it with Image.FromHbitmap.
        /// </summary>
        [DllImport("lwhelper.dll", CharSet = CharSet.Ansi,
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LAGetThumbnail(
            int handle,
            String path,
            int width,
            int height,
            out IntPtr hbitmap);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern void LAClose(int handle);

        /// <summary>
        /// The returned int is the handle that every ME call below takes first; hWnd is passed as a
        /// raw window handle.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern int MEOpen(String sGeometryFile,
            String sArchiveFile,
            String sPath,
            IntPtr hWnd);

        /// <summary>
        /// From here on, Get and Set pairs share the shape handle, index, value: getters return
        /// through out parameters and setters take the value directly.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetShaderIndex(
            int handle,
            int entitysubtype,
            out int idx);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetShaderIndex(
            int handle,
            int entitysubtype,
            int idx);

        /// <summary>
        /// Color components travel as three separate 32-bit floats, not as a packed struct.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetRGB(
            int handle,
            int index,
            out float r,
            out float g,
            out float b);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetRGB(
            int handle,
            int index,
            float r,
            float g,
            float b);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetXYZ(
            int handle,
            int index,
            out float x,
            out float y,
            out float z);

        /// <summary>
        /// MESetXYZVector and MESetXYZPoint have identical signatures and differ only in export
        /// name, so the compiler cannot catch a mix-up between them.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetXYZVector(
            int handle,
            int index,
            float x,
            float y,
            float z);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetXYZPoint(
            int handle,
            int index,
            float x,
            float y,
            float z);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetFloat(
            int handle,
            int index,
            out float r);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetFloat(
            int handle,
            int index,
            float r);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetInt(
            int handle,
            int index,
            out int r);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetInt(
            int handle,
            int index,
            int r);

        /// <summary>
        /// The value is an int rather than a bool, so the caller receives the raw native integer
        /// and tests it against zero itself.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetBOOL(
            int handle,
            int index,
            out int r);

        /// <summary>
        /// Sends the value as a plain int, so no managed bool is converted here.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetBOOL(
            int handle,
            int index,
            int r);

        /// <summary>
        /// The String is marshalled as an ANSI copy for the call, so characters outside the system
        /// code page do not survive.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESetString(
            int handle,
            int index,
            String s);

        /// <summary>
        /// Unlike MESetString, this returns the text as a native pointer that the caller converts.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEGetString(
            int handle,
            int index,
            out IntPtr s);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern void MEPaint(int handle);

        /// <summary>
        /// Takes no destination argument, only the handle.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MESave(int handle);

        /// <summary>
        /// Unlike MESave, this names a destination file, folder, name and template id, all passed
        /// as ANSI strings.
        /// </summary>
        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MEClone(
            int handle,
            String destfile,
            String destfolder,
            String destname,
            String desttemplateid);

        [DllImport("lwhelper.dll",
            CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern void MEClose(int handle);
    }
}
