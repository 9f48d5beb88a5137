/*
 * Wraps Win32 calls for borderless forms: CreateRoundRectRgn from Gdi32 builds a rounded-corner
 * region, and ApplyDropShadow adds the drop-shadow bit to a window's class style.
 */
using System;
using System.Runtime.InteropServices;

namespace MeltaTor
{
    internal static class NativeHelperSalida
    {
        private const int GCL_STYLE = -26;
        private const int CS_DROPSHADOW = 0x00020000;

        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        public static extern IntPtr CreateRoundRectRgn(
            int nLeftRect, int nTopRect, int nRightRect, int nBottomRect,
            int nWidthEllipse, int nHeightEllipse);

        [DllImport("user32.dll", EntryPoint = "GetClassLong")]
        private static extern int GetClassLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetClassLong")]
        private static extern int SetClassLong(IntPtr hWnd, int nIndex, int dwNewLong);

        // Sombra de ventana de Windows para un formulario sin borde.
        public static void ApplyDropShadow(IntPtr hWnd)
        {
            // Reads the current class style and ORs in CS_DROPSHADOW, which keeps the other style
            // bits. The style belongs to the window class, so other windows of that class share
            // it.
            SetClassLong(hWnd, GCL_STYLE, GetClassLong(hWnd, GCL_STYLE) | CS_DROPSHADOW);
        }
    }
}
