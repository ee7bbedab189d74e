/*
 * Binds the library's creatable COM class so managed code can create it with new. The runtime
 * turns that into CoCreateInstance for the class GUID and wraps the result in a runtime-callable
 * wrapper. Every member is virtual extern with InternalCall and has no body, so each property read
 * or method call is forwarded to the native object. ClassInterfaceType.None suppresses a generated
 * class interface, so clients see only IBPOS1Lib and BPOS1Lib. Members must keep the names, types
 * and DispIds of IBPOS1Lib, or the class stops implementing it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECRCommXLib
{
    /// <summary>
    /// FCanCreate marks the class as one clients may instantiate. The wrapper holds a reference to
    /// the native object until the wrapper is collected or released with Marshal.ReleaseComObject.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("98333cf4-45fe-4996-b576-793bd1c08ea7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class BPOS1LibClass : IBPOS1Lib, BPOS1Lib
    {
        /// <summary>
        /// Each property get is a call across the COM boundary, not a field read, so copy values
        /// into locals once after an operation instead of reading them repeatedly in loops.
        /// </summary>
        [DispId(12)]
        public virtual extern byte LastResult { [MethodImpl(MethodImplOptions.InternalCall)][DispId(12)] get; }

        [DispId(13)]
        public virtual extern byte LastErrorCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)] get; }

        /// <summary>
        /// String getters return a BSTR that the marshaller copies into a new managed string and
        /// frees, so two reads give equal but separate string objects.
        /// </summary>
        [DispId(14)]
        public virtual extern string LastErrorDescription { [MethodImpl(MethodImplOptions.InternalCall)][DispId(14)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(15)]
        public virtual extern byte LastStatMsgCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(15)] get; }

        [DispId(16)]
        public virtual extern string LastStatMsgDescription { [MethodImpl(MethodImplOptions.InternalCall)][DispId(16)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// uint, so take care converting to int: an unchecked cast turns 3000000000 into
        /// -1294967296.
        /// </summary>
        [DispId(17)]
        public virtual extern uint ResponseCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(17)] get; }

        [DispId(18)]
        public virtual extern string PAN { [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Inside this class the simple name DateTime means this string property, so code added
        /// here that needs the framework type must write System.DateTime.
        /// </summary>
        [DispId(19)]
        public virtual extern string DateTime { [MethodImpl(MethodImplOptions.InternalCall)][DispId(19)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(20)]
        public virtual extern string TerminalID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(20)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(21)]
        public virtual extern string MerchantID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(21)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(22)]
        public virtual extern string AuthCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(22)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(23)]
        public virtual extern string ExpDate { [MethodImpl(MethodImplOptions.InternalCall)][DispId(23)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(24)]
        public virtual extern string CardHolder { [MethodImpl(MethodImplOptions.InternalCall)][DispId(24)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(25)]
        public virtual extern string IssuerName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(25)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Invoice numbers read here are the uint values that Void, GetTxnDataByInv and
        /// ReqReceiptByInv expect, each passed alongside a merchant index.
        /// </summary>
        [DispId(26)]
        public virtual extern uint InvoiceNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(26)] get; }

        [DispId(27)]
        public virtual extern string RRN { [MethodImpl(MethodImplOptions.InternalCall)][DispId(27)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Totals come as six uint getters in amount and count pairs. A sum of two belongs in
        /// ulong: 3000000000 + 2000000000 exceeds uint.MaxValue of 4294967295.
        /// </summary>
        [DispId(28)]
        public virtual extern uint TotalsDebitAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(28)] get; }

        [DispId(29)]
        public virtual extern uint TotalsDebitNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(29)] get; }

        [DispId(30)]
        public virtual extern uint TotalsCreditAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(30)] get; }

        [DispId(31)]
        public virtual extern uint TotalsCreditNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(31)] get; }

        [DispId(32)]
        public virtual extern uint TotalsCancelledAmt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(32)] get; }

        [DispId(33)]
        public virtual extern uint TotalsCancelledNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(33)] get; }

        [DispId(34)]
        public virtual extern byte SignVerif { [MethodImpl(MethodImplOptions.InternalCall)][DispId(34)] get; }

        [DispId(35)]
        public virtual extern uint TxnNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(35)] get; }

        /// <summary>
        /// Amount and AddAmount read back values of the same uint kind that the operations take as
        /// ulAmount and ulAddAmount.
        /// </summary>
        [DispId(43)]
        public virtual extern uint Amount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(43)] get; }

        [DispId(44)]
        public virtual extern uint AddAmount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(44)] get; }

        /// <summary>
        /// Receipt may be long text, and each read copies it again from native memory, so store it
        /// once.
        /// </summary>
        [DispId(46)]
        public virtual extern string Receipt { [MethodImpl(MethodImplOptions.InternalCall)][DispId(46)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(47)]
        public virtual extern string emvAID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(47)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(48)]
        public virtual extern byte EntryMode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(48)] get; }

        [DispId(49)]
        public virtual extern byte TxnType { [MethodImpl(MethodImplOptions.InternalCall)][DispId(49)] get; }

        [DispId(53)]
        public virtual extern byte TermStatus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(53)] get; }

        [DispId(57)]
        public virtual extern byte Key { [MethodImpl(MethodImplOptions.InternalCall)][DispId(57)] get; }

        [DispId(61)]
        public virtual extern string Track3 { [MethodImpl(MethodImplOptions.InternalCall)][DispId(61)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(64)]
        public virtual extern byte TrnStatus { [MethodImpl(MethodImplOptions.InternalCall)][DispId(64)] get; }

        [DispId(65)]
        public virtual extern string Currency { [MethodImpl(MethodImplOptions.InternalCall)][DispId(65)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(67)]
        public virtual extern uint TrnBatchNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(67)] get; }

        [DispId(69)]
        public virtual extern string RNK { [MethodImpl(MethodImplOptions.InternalCall)][DispId(69)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(70)]
        public virtual extern string CurrencyCode { [MethodImpl(MethodImplOptions.InternalCall)][DispId(70)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(73)]
        public virtual extern string AddData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(73)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(74)]
        public virtual extern string TerminalInfo { [MethodImpl(MethodImplOptions.InternalCall)][DispId(74)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(75)]
        public virtual extern string DiscountName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(75)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(76)]
        public virtual extern uint DiscountAttribute { [MethodImpl(MethodImplOptions.InternalCall)][DispId(76)] get; }

        [DispId(77)]
        public virtual extern string ECRDataTM { [MethodImpl(MethodImplOptions.InternalCall)][DispId(77)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(78)]
        public virtual extern string LibraryVersion { [MethodImpl(MethodImplOptions.InternalCall)][DispId(78)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(82)]
        public virtual extern string ScenarioData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(82)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(89)]
        public virtual extern uint CompletionInvoiceNum { [MethodImpl(MethodImplOptions.InternalCall)][DispId(89)] get; }

        [DispId(92)]
        public virtual extern uint FlagAcquirer { [MethodImpl(MethodImplOptions.InternalCall)][DispId(92)] get; }

        [DispId(93)]
        public virtual extern string CryptedData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(93)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(94)]
        public virtual extern string ExtraCardData { [MethodImpl(MethodImplOptions.InternalCall)][DispId(94)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The marshaller converts the VARIANT to object, turning COM arrays into managed arrays,
        /// so test the runtime type before casting.
        /// </summary>
        [DispId(96)]
        public virtual extern object DataFile { [MethodImpl(MethodImplOptions.InternalCall)][DispId(96)][return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(99)]
        public virtual extern string PanHash { [MethodImpl(MethodImplOptions.InternalCall)][DispId(99)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(100)]
        public virtual extern byte SlipPrinted { [MethodImpl(MethodImplOptions.InternalCall)][DispId(100)] get; }

        /// <summary>
        /// No managed validation happens before the call: the port byte and the baud int go
        /// straight to the native method. A failing HRESULT surfaces as a COMException or a mapped
        /// exception, because PreserveSig is not set.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CommOpen(byte bPort, int lBaudRate);

        /// <summary>
        /// IP and port strings are sent as BSTRs; the class doesn't parse or check them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void CommOpenTCP([MarshalAs(UnmanagedType.BStr)] string bsIP, [MarshalAs(UnmanagedType.BStr)] string bsPort);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CommOpenAuto(int lBaudRate);

        /// <summary>
        /// Releasing the wrapper is a different step from this call; call CommClose explicitly when
        /// the link should end.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CommClose();

        /// <summary>
        /// Amounts are uint, so the compiler rejects a negative literal. A negative int needs an
        /// explicit cast, which would wrap it to a large positive value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Purchase(uint ulAmount, uint ulAddAmount, byte bMerchIdx);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Refund(uint ulAmount, uint ulAddAmount, byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsRRN);

        /// <summary>
        /// Needs both the invoice number and the merchant index of the transaction it targets.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Void(uint ulInvoiceNum, byte bMerchIdx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void Settlement(byte bMerchIdx);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrintBatchTotals(byte bMerchIdx);

        /// <summary>
        /// Confirm and Cancel carry no arguments; whatever they act on is state already held by the
        /// native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void Confirm();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Cancel();

        /// <summary>
        /// Returns nothing itself; any result has to be read afterwards through one of the getters
        /// above.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTxnNum();

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTxnDataByOrder(uint ulOrderNum);

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTxnDataByInv(uint ulInvoiceNum, byte bMerchIdx);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBatchTotals(byte bMerchIdx);

        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CheckConnection(byte bMerchIdx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        public virtual extern void PrintLastSettleCopy(byte bMerchIdx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern void PrintBatchJournal(byte bMerchIdx);

        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReqCurrReceipt();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void ReqReceiptByInv(uint ulInvoiceNum, byte bMerchIdx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void SetErrorLang(byte bErrLanguage);

        /// <summary>
        /// The bool is passed to COM as VARIANT_BOOL by default: true as -1, false as 0.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetControlMode(bool isCtrlMode);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReadKey(byte bTimeOut);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisplayText(byte bBeep);

        /// <summary>
        /// Row and column are bytes, 0 to 255, and bInvert is a byte rather than a bool.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLine(byte bRow, byte bCol, [MarshalAs(UnmanagedType.BStr)] string bsText, byte bInvert);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern void ExchangeStatuses(byte bECRStatus);

        /// <summary>
        /// Argument order is merchant index, amount, RRN, invoice. Because byte converts implicitly
        /// to uint, a swapped merchant index and amount compile unnoticed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern void Completion(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsRRN, uint ulInvoiceNum);

        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReadCard();

        /// <summary>
        /// The currency code is text and the account number a byte, the same shape as Deposit,
        /// IdentifyCard and CashAdvance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern void Balance(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deposit(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PurchaseService(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsServiceParams);

        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IdentifyCard(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void POSGetInfo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(72)]
        public virtual extern void POSExTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(79)]
        public virtual extern void SelectApp([MarshalAs(UnmanagedType.BStr)] string bsAppName, uint ulAppIdx);

        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CloseApp();

        /// <summary>
        /// The scenario ID is a uint and its data a string; ScenarioData offers a string to read
        /// back.
        /// </summary>
        [DispId(81)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartScenario(uint ulScenarioID, [MarshalAs(UnmanagedType.BStr)] string bsScenarioData);

        [DispId(83)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetExtraPrintData([MarshalAs(UnmanagedType.BStr)] string bsExtraPrintData);

        /// <summary>
        /// The name starts in lower case and must be called exactly as useLogging; the level is a
        /// byte and the path a BSTR.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void useLogging(byte bLoggingLevel, [MarshalAs(UnmanagedType.BStr)] string bsFilePath);

        /// <summary>
        /// The file is named by full path, and the two byte codes travel unchanged.
        /// </summary>
        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendFile([MarshalAs(UnmanagedType.BStr)] string bsFullPath, byte bECRDataType, byte bECRCommand);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(86)]
        public virtual extern void SetScreen(uint ulScreenNumber);

        /// <summary>
        /// Takes only the two amounts, with no invoice number or merchant index.
        /// </summary>
        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CorrectTransaction(uint ulAmount, uint ulAddAmount);

        [DispId(88)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetExtraXmlData([MarshalAs(UnmanagedType.BStr)] string bsExtraXmlData);

        [DispId(90)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CashAdvance(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91)]
        public virtual extern void ReadBankCard();

        /// <summary>
        /// Takes nothing and returns nothing; DataFile is the only object-typed getter in this
        /// class.
        /// </summary>
        [DispId(95)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReqDataFile();

        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Ping();

        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CheckTerminal();

        /// <summary>
        /// The class has no fields, so it stores nothing itself; the key goes to the native object
        /// as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        public virtual extern void UseMac(byte macType, [MarshalAs(UnmanagedType.BStr)] string bsKey);
    }
}
