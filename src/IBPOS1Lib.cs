/*
 * Declares the dual COM interface through which managed code drives the card terminal library, as
 * read-only result properties and void operation methods. No method returns data, so each call
 * works in two steps. First invoke an operation such as Purchase, Settlement or ReqCurrReceipt.
 * Then read LastResult, the error and status pairs, and whichever card, receipt or totals
 * properties that operation filled. Many parameters reappear as properties, such as ulInvoiceNum
 * against InvoiceNum and bsRRN against RRN, so a value read after one call can be fed into the
 * next. All strings cross the boundary as BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECRCommXLib
{
    /// <summary>
    /// Flagged dual and dispatchable, so a client may bind early through the vtable or late through
    /// IDispatch. Late-bound callers reach each member by its DispId, so changing a number sends
    /// their calls to a different member.
    /// </summary>
    [CompilerGenerated]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("a39bc424-4877-4db8-8744-9d6e0657f0b1")]
    public interface IBPOS1Lib
    {
        /// <summary>
        /// Byte outcome of the latest operation, 0 to 255; every operation method is void, so this
        /// and LastErrorCode are how the outcome is read back apart from an exception.
        /// </summary>
        [DispId(12)]
        byte LastResult { [MethodImpl(MethodImplOptions.InternalCall)][DispId(12)] get; }

        [DispId(13)]
        byte LastErrorCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)] get; }

        /// <summary>
        /// Code and text come as a pair: LastErrorCode is a byte to branch on, while this is a BSTR
        /// that the marshaller copies into a managed string and frees, suited to showing the
        /// operator.
        /// </summary>
        [DispId(14)]
        string LastErrorDescription { [MethodImpl(MethodImplOptions.InternalCall)][DispId(14)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Status messages follow the same code-plus-text pattern as errors, in their own pair, so
        /// a caller reads them separately from the error code and text.
        /// </summary>
        [DispId(15)]
        byte LastStatMsgCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(15)] get; }

        [DispId(16)]
        string LastStatMsgDescription { [MethodImpl(MethodImplOptions.InternalCall)][DispId(16)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Unsigned 32-bit, unlike the byte result and error codes, so its range is 0 to
        /// 4294967295. Keep it in uint or long rather than int, where values above 2147483647 would
        /// turn negative.
        /// </summary>
        [DispId(17)]
        uint ResponseCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(17)] get; }

        [DispId(18)]
        string PAN { [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Handed back as text rather than System.DateTime, so callers parse it themselves.
        /// </summary>
        [DispId(19)]
        string DateTime { [MethodImpl(MethodImplOptions.InternalCall)][DispId(19)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(20)]
        string TerminalID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(20)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(21)]
        string MerchantID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(21)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(22)]
        string AuthCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(22)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(23)]
        string ExpDate { [MethodImpl(MethodImplOptions.InternalCall)][DispId(23)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(24)]
        string CardHolder { [MethodImpl(MethodImplOptions.InternalCall)][DispId(24)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(25)]
        string IssuerName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(25)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Invoice number as uint. Void, GetTxnDataByInv and ReqReceiptByInv each take such a
        /// number together with a merchant index, so keep both from the original transaction.
        /// </summary>
        [DispId(26)]
        uint InvoiceNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(26)] get; }

        /// <summary>
        /// Text, matching the bsRRN string taken by Refund and Completion, so a value read here can
        /// be passed back unchanged.
        /// </summary>
        [DispId(27)]
        string RRN { [MethodImpl(MethodImplOptions.InternalCall)][DispId(27)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Debit, credit and cancelled totals arrive as amount and count pairs, each a uint from 0
        /// to 4294967295. Adding two amounts in uint wraps silently in the default unchecked
        /// context: 4000000000 + 500000000 gives 205032704, so sum them in long or ulong.
        /// </summary>
        [DispId(28)]
        uint TotalsDebitAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(28)] get; }

        [DispId(29)]
        uint TotalsDebitNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(29)] get; }

        [DispId(30)]
        uint TotalsCreditAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(30)] get; }

        [DispId(31)]
        uint TotalsCreditNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(31)] get; }

        [DispId(32)]
        uint TotalsCancelledAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(32)] get; }

        [DispId(33)]
        uint TotalsCancelledNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(33)] get; }

        [DispId(34)]
        byte SignVerif { [MethodImpl(MethodImplOptions.InternalCall)][DispId(34)] get; }

        /// <summary>
        /// Read-only like every property here; GetTxnNum takes no arguments and returns nothing, so
        /// any answer it produces has to be read from a property.
        /// </summary>
        [DispId(35)]
        uint TxnNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(35)] get; }

        /// <summary>
        /// Amount and AddAmount have the same uint type as the ulAmount and ulAddAmount arguments
        /// of Purchase, Refund and CorrectTransaction, so sent and reported values compare
        /// directly.
        /// </summary>
        [DispId(43)]
        uint Amount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(43)] get; }

        [DispId(44)]
        uint AddAmount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(44)] get; }

        /// <summary>
        /// Receipt is text while SlipPrinted further down is a byte, so receipt content and print
        /// state are read through separate properties.
        /// </summary>
        [DispId(46)]
        string Receipt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(46)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(47)]
        string emvAID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(47)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(48)]
        byte EntryMode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(48)] get; }

        [DispId(49)]
        byte TxnType { [MethodImpl(MethodImplOptions.InternalCall)][DispId(49)] get; }

        [DispId(53)]
        byte TermStatus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(53)] get; }

        [DispId(57)]
        byte Key { [MethodImpl(MethodImplOptions.InternalCall)][DispId(57)] get; }

        [DispId(61)]
        string Track3 { [MethodImpl(MethodImplOptions.InternalCall)][DispId(61)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(64)]
        byte TrnStatus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(64)] get; }

        [DispId(65)]
        string Currency { [MethodImpl(MethodImplOptions.InternalCall)][DispId(65)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(67)]
        uint TrnBatchNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(67)] get; }

        [DispId(69)]
        string RNK { [MethodImpl(MethodImplOptions.InternalCall)][DispId(69)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(70)]
        string CurrencyCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(70)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(73)]
        string AddData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(73)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(74)]
        string TerminalInfo { [MethodImpl(MethodImplOptions.InternalCall)][DispId(74)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(75)]
        string DiscountName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(75)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(76)]
        uint DiscountAttribute { [MethodImpl(MethodImplOptions.InternalCall)][DispId(76)] get; }

        [DispId(77)]
        string ECRDataTM { [MethodImpl(MethodImplOptions.InternalCall)][DispId(77)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(78)]
        string LibraryVersion { [MethodImpl(MethodImplOptions.InternalCall)][DispId(78)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(82)]
        string ScenarioData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(82)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(89)]
        uint CompletionInvoiceNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(89)] get; }

        [DispId(92)]
        uint FlagAcquirer { [MethodImpl(MethodImplOptions.InternalCall)][DispId(92)] get; }

        [DispId(93)]
        string CryptedData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(93)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(94)]
        string ExtraCardData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(94)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The only property typed object: UnmanagedType.Struct marshals a VARIANT, so the runtime
        /// type depends on what the VARIANT holds and callers must test it before casting.
        /// </summary>
        [DispId(96)]
        object DataFile { [MethodImpl(MethodImplOptions.InternalCall)][DispId(96)][return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(99)]
        string PanHash { [MethodImpl(MethodImplOptions.InternalCall)][DispId(99)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(100)]
        byte SlipPrinted { [MethodImpl(MethodImplOptions.InternalCall)][DispId(100)] get; }

        /// <summary>
        /// The serial port number is a byte, 0 to 255, and the baud rate crosses as an unsigned
        /// 32-bit value; ordinary rates such as 9600 or 115200 arrive unchanged.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CommOpen(byte bPort, [MarshalAs(UnmanagedType.U4)][In] int lBaudRate);

        /// <summary>
        /// Host and port are both strings, so nothing on the managed side checks that the port is
        /// numeric or within 0 to 65535; a value like 8080 travels as text.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CommOpenTCP([MarshalAs(UnmanagedType.BStr)][In] string bsIP, [MarshalAs(UnmanagedType.BStr)][In] string bsPort);

        /// <summary>
        /// Takes only a baud rate and no port number, unlike CommOpen.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CommOpenAuto([MarshalAs(UnmanagedType.U4)][In] int lBaudRate);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CommClose();

        /// <summary>
        /// Amounts are uint, so negative values can't be passed. The merchant index comes last here
        /// but first in Completion, Balance, Deposit and CashAdvance.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Purchase(uint ulAmount, uint ulAddAmount, byte bMerchIdx);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refund(uint ulAmount, uint ulAddAmount, byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)][In] string bsRRN);

        /// <summary>
        /// Identifies the target by invoice number and merchant index only; no amount is passed.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Void(uint ulInvoiceNum, byte bMerchIdx);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Settlement(byte bMerchIdx);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintBatchTotals(byte bMerchIdx);

        /// <summary>
        /// Confirm and Cancel take no arguments, so they can only act on state the library already
        /// holds from an earlier call.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Confirm();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Cancel();

        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTxnNum();

        /// <summary>
        /// Lookup by order number alone, whereas GetTxnDataByInv below needs an invoice number plus
        /// a merchant index.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTxnDataByOrder(uint ulOrderNum);

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTxnDataByInv(uint ulInvoiceNum, byte bMerchIdx);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBatchTotals(byte bMerchIdx);

        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CheckConnection(byte bMerchIdx);

        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintLastSettleCopy(byte bMerchIdx);

        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintBatchJournal(byte bMerchIdx);

        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReqCurrReceipt();

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReqReceiptByInv(uint ulInvoiceNum, byte bMerchIdx);

        /// <summary>
        /// The language choice is a single byte; no string or culture name is accepted.
        /// </summary>
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetErrorLang(byte bErrLanguage);

        /// <summary>
        /// By default COM interop marshals this bool as a VARIANT_BOOL, where true is -1 and false
        /// is 0.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetControlMode(bool isCtrlMode);

        /// <summary>
        /// The timeout is a byte, so it can't exceed 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void ReadKey(byte bTimeOut);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisplayText(byte bBeep);

        /// <summary>
        /// Places text at a byte row and column with an invert flag. DisplayText takes only a beep
        /// flag and no text, so SetLine is the only member here that carries screen content.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetLine(byte bRow, byte bCol, [MarshalAs(UnmanagedType.BStr)][In] string bsText, byte bInvert);

        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ExchangeStatuses(byte bECRStatus);

        /// <summary>
        /// The merchant index comes first, then amount, RRN and invoice number. A byte converts
        /// implicitly to uint, so a call that swaps bMerchIdx and ulAmount still compiles; check
        /// the order.
        /// </summary>
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Completion(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)][In] string bsRRN, uint ulInvoiceNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        void ReadCard();

        /// <summary>
        /// Balance, Deposit, CashAdvance and IdentifyCard share one shape: a merchant index, a
        /// currency code as text and an account number as a byte. Deposit and CashAdvance add an
        /// amount.
        /// </summary>
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Balance(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)][In] string bsCurrCode, byte bAccNumber);

        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Deposit(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)][In] string bsCurrCode, byte bAccNumber);

        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PurchaseService(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)][In] string bsServiceParams);

        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IdentifyCard(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)][In] string bsCurrCode, byte bAccNumber);

        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void POSGetInfo();

        [DispId(72)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void POSExTransaction();

        [DispId(79)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectApp([MarshalAs(UnmanagedType.BStr)][In] string bsAppName, uint ulAppIdx);

        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseApp();

        /// <summary>
        /// Scenario ID and data go in; ScenarioData is the string property to read afterwards.
        /// </summary>
        [DispId(81)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartScenario(uint ulScenarioID, [MarshalAs(UnmanagedType.BStr)][In] string bsScenarioData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(83)]
        void SetExtraPrintData([MarshalAs(UnmanagedType.BStr)][In] string bsExtraPrintData);

        /// <summary>
        /// The name begins in lower case, and C# is case-sensitive, so callers must write
        /// useLogging exactly; it takes a byte level and a file path.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void useLogging(byte bLoggingLevel, [MarshalAs(UnmanagedType.BStr)][In] string bsFilePath);

        /// <summary>
        /// Passes a full path as text plus two byte codes.
        /// </summary>
        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendFile([MarshalAs(UnmanagedType.BStr)][In] string bsFullPath, byte bECRDataType, byte bECRCommand);

        [DispId(86)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetScreen(uint ulScreenNumber);

        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CorrectTransaction(uint ulAmount, uint ulAddAmount);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(88)]
        void SetExtraXmlData([MarshalAs(UnmanagedType.BStr)][In] string bsExtraXmlData);

        [DispId(90)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CashAdvance(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)][In] string bsCurrCode, byte bAccNumber);

        [DispId(91)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadBankCard();

        [DispId(95)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReqDataFile();

        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Ping();

        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CheckTerminal();

        /// <summary>
        /// The key crosses as a BSTR string and the MAC type as a byte.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UseMac(byte macType, [MarshalAs(UnmanagedType.BStr)][In] string bsKey);
    }
}
