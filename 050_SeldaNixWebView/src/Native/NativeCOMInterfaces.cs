/*
 * Declares the COM interop types used to reach an embedded browser's document and services: two
 * interface IDs and several interfaces imported with ComImport. ICustomDoc lets a managed
 * IDocHostUIHandler implementation be installed on a document, and the service provider interfaces
 * request further interfaces by service ID and interface ID. The declarations hold no logic, but
 * their layout must match the native interfaces exactly.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeldaNix.WebView.Native
{
    internal static class NativeCOMInterfaces
    {
        /// <summary>
        /// These are not readonly, so they can be passed to the ref Guid parameters below; C#
        /// rejects a ref to a static readonly field outside the static constructor.
        /// </summary>
        internal static Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
        internal static Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E"); //SHDocVw.IWebBrowser2

        /// <summary>
        /// With InterfaceIsIUnknown, methods map to vtable slots by declaration order, so members
        /// here must not be reordered, added or removed.
        /// </summary>
        [ComImport, Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface ICustomDoc
        {
            /// <summary>
            /// PreserveSig hands back the HRESULT as the int result instead of turning a failure
            /// into an exception.
            /// </summary>
            [PreserveSig]
            int SetUIHandler(IDocHostUIHandler pUIHandler);
        }

        /// <summary>
        /// Method order follows the native vtable; an implementation passed to SetUIHandler must
        /// provide every member, each returning its HRESULT as uint.
        /// </summary>
        [ComImport, Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IDocHostUIHandler
        {
            [PreserveSig]
            uint ShowContextMenu([In] int dwID, [In] NativeTypes.POINT pt, [In, MarshalAs(UnmanagedType.Interface)] object pcmdtReserved, [In, MarshalAs(UnmanagedType.Interface)] object pdispReserved);

            [PreserveSig]
            uint GetHostInfo([In, Out] ref NativeTypes.DOCHOSTUIINFO info);

            [PreserveSig]
            uint ShowUI(
                [In] int dwID,
                [In, MarshalAs(UnmanagedType.Interface)] object activeObject,
                [In, MarshalAs(UnmanagedType.Interface)] object commandTarget,
                [In, MarshalAs(UnmanagedType.Interface)] object frame,
                [In, MarshalAs(UnmanagedType.Interface)] object doc);

            [PreserveSig]
            uint HideUI();

            [PreserveSig]
            uint UpdateUI();

            [PreserveSig]
            uint EnableModeless([In] bool fEnable);

            [PreserveSig]
            uint OnDocWindowActivate([In] bool fActivate);

            [PreserveSig]
            uint OnFrameWindowActivate([In] bool fActivate);

            [PreserveSig]
            uint ResizeBorder([In] ref NativeTypes.COMRECT rect, [In, MarshalAs(UnmanagedType.Interface)] object doc, bool fFrameWindow);

            /// <summary>
            /// The native message structure is marshalled as the Windows Forms Message struct,
            /// passed by reference.
            /// </summary>
            [PreserveSig]
            uint TranslateAccelerator(ref Message msg, [In] ref Guid group, [In] int nCmdID);

            [PreserveSig]
            uint GetOptionKeyPath([Out, MarshalAs(UnmanagedType.LPArray)] String[] pbstrKey, [In] int dw);

            [PreserveSig]
            uint GetDropTarget([In, MarshalAs(UnmanagedType.Interface)] object pDropTarget, [MarshalAs(UnmanagedType.Interface)] out object ppDropTarget);

            [PreserveSig]
            uint GetExternal([Out, MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);

            [PreserveSig]
            uint TranslateUrl([In] int dwTranslate, [In, MarshalAs(UnmanagedType.LPWStr)] string strURLIn, [Out, MarshalAs(UnmanagedType.LPWStr)] out string pstrURLOut);

            [PreserveSig]
            uint FilterDataObject(System.Runtime.InteropServices.ComTypes.IDataObject pDO, out System.Runtime.InteropServices.ComTypes.IDataObject ppDORet);
        }

        /// <summary>
        /// Declares the same interface ID as IServiceProvider below but with different marshalling:
        /// this one returns the HRESULT and asks for an IDispatch pointer, while the other throws
        /// on failure and returns an IUnknown.
        /// </summary>
        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IOleServiceProvider
        {
            [PreserveSig]
            uint QueryService([In] ref Guid guidService, [In] ref Guid riid, [Out, MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        /// <summary>
        /// Without PreserveSig, a failing HRESULT becomes a COMException and the return value is
        /// the interface pointer itself.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        internal interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(ref System.Guid guidService, ref System.Guid riid);
        }
    }
}
