/*
 * Declares the early-bound .NET view of a COM object that drives a card payment terminal, so
 * managed code calls it through the runtime's COM interop instead of through late binding. Every
 * operation is a void method and every data item is a get-only property. A caller therefore opens
 * a link with one of the CommOpen methods, issues a command, and reads any outcome it needs from
 * properties such as LastResult, LastErrorCode, the card fields and the totals. Strings cross the
 * boundary as BSTRs and numbers as fixed-width integers. A failing HRESULT from any member
 * surfaces in .NET as an exception, not as a return value.
 */
namespace ECRCommXLib;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// IBPOS1Lib Methods:
///   void CommOpen(byte bPort, int lBaudRate);
///   void CommOpenTCP(String bsIP, String bsPort);
///   void CommOpenAuto(int lBaudRate);
///   void CommClose();
///   void Purchase(uint ulAmount, uint ulAddAmount, byte bMerchIdx);
///   void Refund(uint ulAmount, uint ulAddAmount, byte bMerchIdx, String bsRRN);
///   void Void(uint ulInvoiceNum, byte bMerchIdx);
///   void Settlement(byte bMerchIdx);
///   void PrintBatchTotals(byte bMerchIdx);
///   void Confirm();
///   void Cancel();
///   void GetTxnNum();
///   void GetTxnDataByOrder(uint ulOrderNum);
///   void GetTxnDataByInv(uint ulInvoiceNum, byte bMerchIdx);
///   void GetBatchTotals(byte bMerchIdx);
///   void CheckConnection(byte bMerchIdx);
///   void PrintLastSettleCopy(byte bMerchIdx);
///   void PrintBatchJournal(byte bMerchIdx);
///   void ReqCurrReceipt();
///   void ReqReceiptByInv(uint ulInvoiceNum, byte bMerchIdx);
///   void SetErrorLang(byte bErrLanguage);
///   void SetControlMode(bool isCtrlMode);
///   void ReadKey(byte bTimeOut);
///   void DisplayText(byte bBeep);
///   void SetLine(byte bRow, byte bCol, String bsText, byte bInvert);
///   void ExchangeStatuses(byte bECRStatus);
///   void Completion(byte bMerchIdx, uint ulAmount, String bsRRN, uint ulInvoiceNum);
///   void ReadCard();
///   void Balance(byte bMerchIdx, String bsCurrCode, byte bAccNumber);
///   void Deposit(byte bMerchIdx, uint ulAmount, String bsCurrCode, byte bAccNumber);
///   void PurchaseService(byte bMerchIdx, uint ulAmount, String bsServiceParams);
///   void IdentifyCard(byte bMerchIdx, String bsCurrCode, byte bAccNumber);
///   void POSGetInfo();
///   void POSExTransaction();
///   void SelectApp(String bsAppName, uint ulAppIdx);
///   void CloseApp();
///   void StartScenario(uint ulScenarioID, String bsScenarioData);
///   void SetExtraPrintData(String bsExtraPrintData);
///   void useLogging(byte bLoggingLevel, String bsFilePath);
///   void SendFile(String bsFullPath, byte bECRDataType, byte bECRCommand);
///   void SetScreen(uint ulScreenNumber);
///   void CorrectTransaction(uint ulAmount, uint ulAddAmount);
///   void SetExtraXmlData(String bsExtraXmlData);
///   void CashAdvance(byte bMerchIdx, uint ulAmount, String bsCurrCode, byte bAccNumber);
///   void ReadBankCard();
///   void ReqDataFile();
///   void Ping();
///   void CheckTerminal();
///   void UseMac(byte macType, String bsKey);
/// IBPOS1Lib Properties:
///   byte LastResult {get;}
///   byte LastErrorCode {get;}
///   String LastErrorDescription {get;}
///   byte LastStatMsgCode {get;}
///   String LastStatMsgDescription {get;}
///   uint ResponseCode {get;}
///   String PAN {get;}
///   String DateTime {get;}
///   String TerminalID {get;}
///   String MerchantID {get;}
///   String AuthCode {get;}
///   String ExpDate {get;}
///   String CardHolder {get;}
///   String IssuerName {get;}
///   uint InvoiceNum {get;}
///   String RRN {get;}
///   uint TotalsDebitAmt {get;}
///   uint TotalsDebitNum {get;}
///   uint TotalsCreditAmt {get;}
///   uint TotalsCreditNum {get;}
///   uint TotalsCancelledAmt {get;}
///   uint TotalsCancelledNum {get;}
///   byte SignVerif {get;}
///   uint TxnNum {get;}
///   uint Amount {get;}
///   uint AddAmount {get;}
///   String Receipt {get;}
///   String emvAID {get;}
///   byte EntryMode {get;}
///   byte TxnType {get;}
///   byte TermStatus {get;}
///   byte Key {get;}
///   String Track3 {get;}
///   byte TrnStatus {get;}
///   String Currency {get;}
///   uint TrnBatchNum {get;}
///   String RNK {get;}
///   String CurrencyCode {get;}
///   String AddData {get;}
///   String TerminalInfo {get;}
///   String DiscountName {get;}
///   uint DiscountAttribute {get;}
///   String ECRDataTM {get;}
///   String LibraryVersion {get;}
///   String ScenarioData {get;}
///   uint CompletionInvoiceNum {get;}
///   uint FlagAcquirer {get;}
///   String CryptedData {get;}
///   String ExtraCardData {get;}
///   Variant DataFile {get;}
///   String PanHash {get;}
///   byte SlipPrinted {get;}
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
[Guid("D7286B6D-C803-46B8-8A34-655BC2ED9C81")]
public interface IBPOS1Lib
{

    /// <summary>
    /// These members have no bodies: InternalCall on a ComImport interface makes the runtime
    /// forward each call to the COM object's vtable. The declared order must therefore match the
    /// type library's slot order, with properties placed among the methods exactly as they are, and
    /// each DispId must match its dispatch ID. Reordering or inserting a member shifts later slots
    /// and sends calls to the wrong function. bPort is a byte, so port numbers are limited to
    /// 0–255.
    /// </summary>
    [DispId(0x00000001)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CommOpen(byte bPort, int lBaudRate);

    /// <summary>
    /// Both the address and the port go over as BSTR strings, so a numeric port such as 2000 must
    /// be passed as "2000". A null .NET string is marshaled as a null BSTR rather than an empty
    /// one.
    /// </summary>
    [DispId(0x00000002)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CommOpenTCP([MarshalAs(UnmanagedType.BStr)] string bsIP, [MarshalAs(UnmanagedType.BStr)] string bsPort);

    /// <summary>
    /// Takes only a baud rate and no port argument, unlike CommOpen, so the port is chosen inside
    /// the COM object.
    /// </summary>
    [DispId(0x00000003)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CommOpenAuto(int lBaudRate);

    /// <summary>
    /// Takes no arguments, so it acts on whatever link the object currently holds, whichever
    /// CommOpen variant created it.
    /// </summary>
    [DispId(0x00000004)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CommClose();

    /// <summary>
    /// Amounts are unsigned 32-bit, so they range from 0 to 4294967295, and a negative or long .NET
    /// value needs an explicit cast that can wrap. This interface does not fix the unit of an
    /// amount. The merchant index is a byte, limited to 0–255.
    /// </summary>
    [DispId(0x00000005)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Purchase(uint ulAmount, uint ulAddAmount, byte bMerchIdx);

    /// <summary>
    /// Has the same amount pair and merchant index as Purchase, plus a BSTR. The RRN property uses
    /// the same string form, so a value read after an earlier transaction can be passed straight
    /// back here.
    /// </summary>
    [DispId(0x00000006)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Refund(uint ulAmount, uint ulAddAmount, byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsRRN);

    /// <summary>
    /// Selects the target by invoice number plus merchant index rather than by amount. InvoiceNum
    /// exposes a number of the same uint type after a transaction.
    /// </summary>
    [DispId(0x00000007)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Void(uint ulInvoiceNum, byte bMerchIdx);

    [DispId(0x00000008)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Settlement(byte bMerchIdx);

    /// <summary>
    /// Like Settlement, takes only a merchant index, so the batch it acts on is selected inside the
    /// COM object.
    /// </summary>
    [DispId(0x00000009)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PrintBatchTotals(byte bMerchIdx);

    /// <summary>
    /// Confirm and Cancel carry no transaction reference, so what they apply to must already be
    /// held as state inside the COM object.
    /// </summary>
    [DispId(0x0000000A)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Confirm();

    [DispId(0x0000000B)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Cancel();

    // Properties

    [DispId(0x0000000C)]
    byte LastResult
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000000C)] get; }

    /// <summary>
    /// LastErrorCode is a byte for program logic, and the matching text comes from
    /// LastErrorDescription. The two reads are separate COM calls.
    /// </summary>
    [DispId(0x0000000D)]
    byte LastErrorCode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000000D)] get; }

    /// <summary>
    /// BSTR results are copied into a new managed string and the native BSTR is freed by the
    /// marshaler. Each read therefore crosses into COM again and returns a fresh string.
    /// </summary>
    [DispId(0x0000000E)]
    string LastErrorDescription
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000000E)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x0000000F)]
    byte LastStatMsgCode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000000F)] get; }

    [DispId(0x00000010)]
    string LastStatMsgDescription
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000010)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Is a full uint, while LastResult and LastErrorCode are bytes. Comparisons must use the
    /// widths declared here.
    /// </summary>
    [DispId(0x00000011)]
    uint ResponseCode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000011)] get; }

    [DispId(0x00000012)]
    string PAN
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000012)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000013)]
    string DateTime
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000013)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000014)]
    string TerminalID
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000014)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000015)]
    string MerchantID
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000015)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000016)]
    string AuthCode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000016)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000017)]
    string ExpDate
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000017)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000018)]
    string CardHolder
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000018)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000019)]
    string IssuerName
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000019)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Has the same type as the invoice arguments of Void, GetTxnDataByInv, ReqReceiptByInv and
    /// Completion, so it can be fed into them without conversion.
    /// </summary>
    [DispId(0x0000001A)]
    uint InvoiceNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001A)] get; }

    [DispId(0x0000001B)]
    string RRN
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001B)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// The debit, credit and cancelled totals each come as an amount and count pair of uint. A sum
    /// above 4294967295 cannot be represented in these properties.
    /// </summary>
    [DispId(0x0000001C)]
    uint TotalsDebitAmt
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001C)] get; }

    [DispId(0x0000001D)]
    uint TotalsDebitNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001D)] get; }

    [DispId(0x0000001E)]
    uint TotalsCreditAmt
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001E)] get; }

    [DispId(0x0000001F)]
    uint TotalsCreditNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000001F)] get; }

    [DispId(0x00000020)]
    uint TotalsCancelledAmt
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000020)] get; }

    [DispId(0x00000021)]
    uint TotalsCancelledNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000021)] get; }

    [DispId(0x00000022)]
    byte SignVerif
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000022)] get; }

    [DispId(0x00000023)]
    uint TxnNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000023)] get; }

    /// <summary>
    /// Returns nothing, so the count it asks for can only reach the caller through the TxnNum
    /// property declared just above it.
    /// </summary>
    [DispId(0x00000024)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetTxnNum();

    /// <summary>
    /// Selects a transaction by a uint order number, whereas GetTxnDataByInv selects one by invoice
    /// number plus merchant index.
    /// </summary>
    [DispId(0x00000025)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetTxnDataByOrder(uint ulOrderNum);

    [DispId(0x00000026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetTxnDataByInv(uint ulInvoiceNum, byte bMerchIdx);

    /// <summary>
    /// Returns void, so the Totals properties are the only typed outlet for the figures it
    /// requests.
    /// </summary>
    [DispId(0x00000027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetBatchTotals(byte bMerchIdx);

    [DispId(0x00000028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CheckConnection(byte bMerchIdx);

    [DispId(0x00000029)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PrintLastSettleCopy(byte bMerchIdx);

    [DispId(0x0000002A)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PrintBatchJournal(byte bMerchIdx);

    /// <summary>
    /// Amount and AddAmount use the same uint type as Purchase's two amount arguments.
    /// </summary>
    [DispId(0x0000002B)]
    uint Amount
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000002B)] get; }

    [DispId(0x0000002C)]
    uint AddAmount
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000002C)] get; }

    /// <summary>
    /// Returns void, so the receipt text can only be read afterwards through the Receipt property.
    /// </summary>
    [DispId(0x0000002D)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReqCurrReceipt();

    [DispId(0x0000002E)]
    string Receipt
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000002E)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x0000002F)]
    string emvAID
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000002F)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000030)]
    byte EntryMode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000030)] get; }

    [DispId(0x00000031)]
    byte TxnType
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000031)] get; }

    [DispId(0x00000032)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReqReceiptByInv(uint ulInvoiceNum, byte bMerchIdx);

    [DispId(0x00000033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetErrorLang(byte bErrLanguage);

    /// <summary>
    /// A .NET bool in a COM interface is marshaled by default as a two-byte VARIANT_BOOL, so true
    /// crosses as -1, not 1.
    /// </summary>
    [DispId(0x00000034)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetControlMode(bool isCtrlMode);

    [DispId(0x00000035)]
    byte TermStatus
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000035)] get; }

    /// <summary>
    /// The timeout is a byte, so at most 255 of whatever unit the terminal uses. The key read comes
    /// back only through the Key property.
    /// </summary>
    [DispId(0x00000036)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReadKey(byte bTimeOut);

    [DispId(0x00000037)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DisplayText(byte bBeep);

    /// <summary>
    /// Row, column and invert flag are each bytes, so positions above 255 cannot be expressed.
    /// bInvert is an integer rather than a bool.
    /// </summary>
    [DispId(0x00000038)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetLine(byte bRow, byte bCol, [MarshalAs(UnmanagedType.BStr)] string bsText, byte bInvert);

    [DispId(0x00000039)]
    byte Key
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000039)] get; }

    /// <summary>
    /// Sends a single byte status value and returns nothing.
    /// </summary>
    [DispId(0x0000003A)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ExchangeStatuses(byte bECRStatus);

    /// <summary>
    /// The argument order differs from Refund: merchant index first, then amount, then RRN, then
    /// invoice number. Positional callers must follow this order, because the marshaler does not
    /// check the meaning of arguments.
    /// </summary>
    [DispId(0x0000003B)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Completion(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsRRN, uint ulInvoiceNum);

    [DispId(0x0000003C)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReadCard();

    [DispId(0x0000003D)]
    string Track3
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000003D)] [return: MarshalAs(UnmanagedType.BStr)] get;  }

    /// <summary>
    /// Balance, Deposit, IdentifyCard and CashAdvance share the same pattern of a byte merchant
    /// index, a BSTR currency code and a byte account number. Deposit and CashAdvance insert an
    /// amount as their second argument.
    /// </summary>
    [DispId(0x0000003E)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Balance(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

    [DispId(0x0000003F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Deposit(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

    [DispId(0x00000040)]
    byte TrnStatus
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000040)] get; }

    [DispId(0x00000041)]
    string Currency
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000041)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// bsServiceParams is a free-form BSTR, and this interface sets no format for it.
    /// </summary>
    [DispId(0x00000042)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PurchaseService(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsServiceParams);

    [DispId(0x00000043)]
    uint TrnBatchNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000043)] get; }

    [DispId(0x00000044)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void IdentifyCard(byte bMerchIdx, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

    [DispId(0x00000045)]
    string RNK
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000045)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x00000046)]
    string CurrencyCode
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000046)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Takes no arguments and returns void, so any information it gathers must be read through
    /// properties such as TerminalInfo.
    /// </summary>
    [DispId(0x00000047)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void POSGetInfo();

    [DispId(0x00000048)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void POSExTransaction();

    [DispId(0x00000049)]
    string AddData
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000049)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x0000004A)]
    string TerminalInfo
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000004A)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x0000004B)]
    string DiscountName
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000004B)] [return: MarshalAs(UnmanagedType.BStr)] get;  }

    [DispId(0x0000004C)]
    uint DiscountAttribute
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000004C)] get; }

    [DispId(0x0000004D)]
    string ECRDataTM
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000004D)] [return: MarshalAs(UnmanagedType.BStr)] get;  }

    [DispId(0x0000004E)]
    string LibraryVersion
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000004E)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Identifies the target by both a BSTR name and a uint index.
    /// </summary>
    [DispId(0x0000004F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SelectApp([MarshalAs(UnmanagedType.BStr)] string bsAppName, uint ulAppIdx);

    [DispId(0x00000050)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CloseApp();

    /// <summary>
    /// Scenario input goes in as a BSTR, and any returned text is exposed separately through
    /// ScenarioData.
    /// </summary>
    [DispId(0x00000051)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void StartScenario(uint ulScenarioID, [MarshalAs(UnmanagedType.BStr)] string bsScenarioData);

    [DispId(0x00000052)]
    string ScenarioData
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000052)] [return: MarshalAs(UnmanagedType.BStr)] get;  }

    /// <summary>
    /// SetExtraPrintData and SetExtraXmlData each take one BSTR and return nothing, so any effect
    /// shows only on later operations.
    /// </summary>
    [DispId(0x00000053)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetExtraPrintData([MarshalAs(UnmanagedType.BStr)] string bsExtraPrintData);

    /// <summary>
    /// The logging level is a byte and the path a BSTR. The method's lowercase name does not matter
    /// for calls made through this interface, because they are routed by vtable slot rather than by
    /// name.
    /// </summary>
    [DispId(0x00000054)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void useLogging(byte bLoggingLevel, [MarshalAs(UnmanagedType.BStr)] string bsFilePath);

    /// <summary>
    /// Passes a full file path as a BSTR together with two byte codes.
    /// </summary>
    [DispId(0x00000055)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SendFile([MarshalAs(UnmanagedType.BStr)] string bsFullPath, byte bECRDataType, byte bECRCommand);

    /// <summary>
    /// The screen number is a uint.
    /// </summary>
    [DispId(0x00000056)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetScreen(uint ulScreenNumber);

    /// <summary>
    /// Takes only two amounts and no invoice or merchant index, so the transaction it corrects must
    /// be held as state inside the COM object.
    /// </summary>
    [DispId(0x00000057)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CorrectTransaction(uint ulAmount, uint ulAddAmount);

    [DispId(0x00000058)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetExtraXmlData([MarshalAs(UnmanagedType.BStr)] string bsExtraXmlData);

    [DispId(0x00000059)]
    uint CompletionInvoiceNum
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000059)] get; }

    [DispId(0x0000005A)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CashAdvance(byte bMerchIdx, uint ulAmount, [MarshalAs(UnmanagedType.BStr)] string bsCurrCode, byte bAccNumber);

    /// <summary>
    /// ReadBankCard and ReadCard take no arguments, so card details must be read afterwards through
    /// properties such as PAN or Track3.
    /// </summary>
    [DispId(0x0000005B)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReadBankCard();

    [DispId(0x0000005C)]
    uint FlagAcquirer
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000005C)] get;  }

    [DispId(0x0000005D)]
    string CryptedData
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000005D)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(0x0000005E)]
    string ExtraCardData
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x0000005E)] [return: MarshalAs(UnmanagedType.BStr)] get;  }

    /// <summary>
    /// Returns void, so the requested data reaches the caller only through the DataFile property
    /// below.
    /// </summary>
    [DispId(0x0000005F)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReqDataFile();

    /// <summary>
    /// Marshaled as a VARIANT, which the runtime converts to the managed type matching its
    /// contents, and an empty VARIANT arrives as null. Callers must therefore test the runtime type
    /// before casting.
    /// </summary>
    [DispId(0x00000060)]
    object DataFile
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000060)] [return: MarshalAs(UnmanagedType.Struct)] get; }

    /// <summary>
    /// Ping and CheckTerminal take no arguments. A failure can surface only as an exception or
    /// through the LastResult and LastErrorCode properties.
    /// </summary>
    [DispId(0x00000061)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Ping();

    [DispId(0x00000062)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CheckTerminal();

    [DispId(0x00000063)]
    string PanHash
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000063)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// A byte flag rather than a bool.
    /// </summary>
    [DispId(0x00000064)]
    byte SlipPrinted
    { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x00000064)] get;  }

    /// <summary>
    /// This is the final vtable slot, so any new member must be appended after it to keep every
    /// earlier slot in place. The key crosses as a BSTR alongside a byte macType.
    /// </summary>
    [DispId(0x00000065)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void UseMac(byte macType, [MarshalAs(UnmanagedType.BStr)] string bsKey);
}
