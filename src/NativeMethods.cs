/*
 * Declares the P/Invoke entry points of eKasaEFoxComm.dll, all using the stdcall convention, as a
 * flat native layer for the rest of the library. The three Connect functions take connection
 * parameters and return an int. Every other function takes an int handle as its first argument, so
 * calls are made against a handle rather than through any state kept here. Text goes both ways as
 * byte arrays, so callers encode strings themselves, and output text comes back through a
 * caller-allocated buffer whose length is passed alongside it.
 */
using System.Runtime.InteropServices;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Native methods imported from the Windows library.
    /// </summary>
    static class NativeMethods
        {
            /// <summary>
            /// Amounts, types and settings are plain ints here, so enum arguments such as a receipt
            /// type must be cast by the caller; transactionID is passed as raw bytes.
            /// </summary>
            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int BeginReceipt(int handle, int type, int settings, byte[] transactionID);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int ConnectRS232(byte[] port, int speed, byte linkAddress);
            /// <summary>
            /// Silences the code-analysis rule that checks whether a P/Invoke entry point exists in
            /// the named library; it does not change how the import binds at run time.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1400:PInvokeEntryPointsShouldExist", Justification = "This is the correct name")]
            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int ConnectTCP(byte[] address);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int ConnectUSB(byte[] port);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int Disconnect(int handle);

            /// <summary>
            /// Byte arrays are blittable, so the runtime pins szErrorText and the native side
            /// writes into it directly; nBufferLen should be the array's length.
            /// </summary>
            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int GetErrorText(int handle, int languageCode, int errorCode, byte[] szErrorText, int nBufferLen);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int GetLastCommandResponse(int handle, byte[] szCommandResponse, int nBufferLen);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int GetLastComError(int handle);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int ItemAdjustNum(int handle, int type, byte[] description, int value, int vatId, int specialRegulation, byte[] preLine, byte[] postLine);

            /// <summary>
            /// value1 through value8 are eight separate int arguments rather than an array, so
            /// every slot must be supplied on each call.
            /// </summary>
            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int PackAdjust8Num(int handle, int type, byte[] description, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, byte[] preLine, byte[] postLine);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int PaymentChangeIdNum(int handle, int totalValue, int paymentValue, int paymentId, byte[] preLine, byte[] postLine);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int PaymentIdNum(int handle, int totalValue, int paymentValue, int paymentId, byte[] preLine, byte[] postLine);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int PaymentNum(int handle, int totalValue, int paymentValue, byte[] paymentDescription, byte[] preLine, byte[] postLine);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int SaleItemNum(int handle, int type, byte[] itemName, int price, int quantity, int vatId, int specialRegulation, int unitPrice, byte[] unitName, byte[] originalDocumentReference, byte[] preLine, byte[] postLine);

            /// <summary>
            /// The command name and its parameters are sent as two separately encoded byte arrays.
            /// </summary>
            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int SendCommand(int handle, byte[] szCommandName, byte[] szCommandParams);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int SendTextLogo(int handle, int type, byte[] logoLine1, byte[] logoLine2, byte[] logoLine3, byte[] logoLine4, byte[] logoLine5, byte[] logoLine6, byte[] logoLine7, byte[] logoLine8, byte[] logoLine9);

            [DllImport("eKasaEFoxComm.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int SinglePurposeVoucherNum(int handle, byte[] voucherId, int value, int vatId, int specialRegulation, byte[] preLine, byte[] postLine);
        }
}
