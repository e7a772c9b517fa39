/*
 * Declares the entry points of a native display client library for P/Invoke. Each entry returns an
 * IntPtr whose meaning the native side defines. Init and OnPaint take no client pointer, and every
 * other entry takes an IntPtr pgfxClient as its first argument. All entries use cdecl and Unicode
 * marshaling, and Init's bool is marshaled as a four-byte Win32 BOOL by default. The library is
 * loaded on the first call, and DllNotFoundException is raised then if it cannot be found.
 */
using System;
using System.Runtime.InteropServices;

namespace NhSMConfig
{
    public class SonicMapperDisplay
    {
        /// <summary>
        /// Every declaration in this class uses this name, so changing it retargets them all at
        /// once.
        /// </summary>
        private const string SMDisplayDLLName = "nhBriveriaROG71SMDisplayClient.dll";

        //Interface Function
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Init(bool bFitToClient);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Uninit(IntPtr pgfxClient);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Start(IntPtr pgfxClient);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Stop(IntPtr pgfxClient);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr OnPaint();

        /// <summary>
        /// Window handles and pixel sizes are passed by value; Width and Height are 32-bit signed
        /// integers.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetTarget(IntPtr pgfxClient, IntPtr hWnd, IntPtr ParenthWnd, Int32 Width, Int32 Height);

        /// <summary>
        /// pImageData is a raw pointer, so the memory behind it must stay valid and unmoved for the
        /// whole call.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetBackground(IntPtr pgfxClient, IntPtr pImageData, Int32 Width, Int32 Height);

        /// <summary>
        /// puWidth and puHeight are passed by reference, so the native side can read them and write
        /// new values back. pImageData must point to a buffer supplied by the caller.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetCurrentImage(IntPtr pgfxClient, ref Int32 puWidth, ref Int32 puHeight, IntPtr pImageData);

        /// <summary>
        /// The byte count comes back through puBytes, separately from the IntPtr return value.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetCurrentImageBytes(IntPtr pgfxClient, ref Int32 puBytes);

        /// <summary>
        /// Position, size and opacity ratios in these entries are passed as 32-bit floats.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetPosition(IntPtr pgfxClient, float fXPosRatio, float fYPosRatio);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetSize(IntPtr pgfxClient, float fSizeRatio);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetOpacity(IntPtr pgfxClient, float fOpacity);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetBarModel(IntPtr pgfxClient, Int32 uBarModel);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetBarOpacity(IntPtr pgfxClient, float fBarOpacity);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SetBarColor(IntPtr pgfxClient, Int32 uBarRGBColor);

        /// <summary>
        /// With CharSet.Unicode the name is marshaled as a null-terminated UTF-16 string that is
        /// valid only for the duration of the call.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr  ApplicationSelected(IntPtr pgfxClient, String szApplicationName);

        /// <summary>
        /// Both out values are written by the native code through pointers and copied into the
        /// managed variables when the call returns.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CaptureShortcut(IntPtr pgfxClient, Int32 uBindActionId, out Int32 uBundoundActionId, out Int32 uKeys);

        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CaptureShortcutCancel(IntPtr pgfxClient);

        /// <summary>
        /// uKeys goes in by value, and the bound action id comes back through the out parameter.
        /// </summary>
        [DllImport(SMDisplayDLLName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BindShortcut(IntPtr pgfxClient, Int32 uKeys, Int32 uBindActionId, out Int32 uBundoundActionId);

    }
}
