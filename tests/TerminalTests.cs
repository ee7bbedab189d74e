/*
 * One test for each thing the terminal library does, each through new BPOS1Lib() as a point-of-sale
 * program creates it, run against the stand-in terminal in stubs/, then the error paths they rest on.
 * Each checks that what went in comes back through the properties, so a member's slot, DispId,
 * type or marshalling breaking fails it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using ECRCommXLib;
using Xunit;

namespace ECRCommXLib.Tests
{
    /// <summary>
    /// Each test makes its own terminal object and reads every result back through properties.
    /// LastResult is 0 on success. LastErrorCode then tells the failure: 1 for no link, 2 for an
    /// invalid parameter, 3 when the transaction, report or lookup asked for does not exist, 4 for
    /// too little money, 5 for a screen command outside control mode, 6 when no key comes, 7 for a
    /// file that cannot be opened, and 8 when no application is selected.
    /// </summary>
    public class TerminalTests
    {
        /// <summary>
        /// Connects over TCP to localhost port 2000 and fails the calling test at once unless
        /// LastResult is 0, so every test built on it starts from a working link. Each call gives a
        /// new object, whose first invoice is 1 and whose batches are empty.
        /// </summary>
        private static BPOS1Lib Open()
        {
            var pos = new BPOS1Lib();
            pos.CommOpenTCP("localhost", "2000");
            Assert.Equal(0, pos.LastResult);
            return pos;
        }

        /// <summary>
        /// These bind to the C library, so the tests that type keys run only where a libc can be
        /// loaded. They are used to rewire this process's standard input.
        /// </summary>
        [DllImport("libc")]
        private static extern int pipe(int[] fds);

        [DllImport("libc")]
        private static extern int dup2(int from, int to);

        [DllImport("libc")]
        private static extern int close(int fd);

        [DllImport("libc")]
        private static extern IntPtr write(int fd, byte[] data, IntPtr count);

        // The stand-in's keypad is standard input: make it a pipe and return the end that types into it.
        private static int Keyboard()
        {
            // pipe puts the read end in fds[0] and the write end in fds[1]. dup2 makes descriptor
            // 0 refer to the read end, after which the original read descriptor is closed because
            // descriptor 0 now holds it. Standard input stays replaced for the rest of the
            // process.
            var fds = new int[2];
            Assert.Equal(0, pipe(fds));
            dup2(fds[0], 0);
            close(fds[0]);
            return fds[1];
        }

        // A keypad that holds these keys, then ends.
        private static void Keypad(params byte[] keys)
        {
            // Closing the writing end after the keys makes the reader see end of input once the
            // keys are used up. With no keys, as in ErrorPathsGiveTheirCodes, the end comes at
            // once, and ReadKey reports code 6 with Key 0.
            int typing = Keyboard();
            write(typing, keys, (IntPtr)keys.Length);
            close(typing);
        }

        /// <summary>
        /// Compares all six totals of one merchant's batch as one array, in the order debit amount,
        /// debit count, credit amount, credit count, cancelled amount, cancelled count. A mismatch
        /// therefore shows every total at once.
        /// </summary>
        private static void Totals(BPOS1Lib pos, byte merch, uint debitAmt, uint debitNum, uint creditAmt, uint creditNum, uint cancelledAmt, uint cancelledNum)
        {
            pos.GetBatchTotals(merch);
            Assert.Equal(new[] { debitAmt, debitNum, creditAmt, creditNum, cancelledAmt, cancelledNum },
                new[] { pos.TotalsDebitAmt, pos.TotalsDebitNum, pos.TotalsCreditAmt, pos.TotalsCreditNum, pos.TotalsCancelledAmt, pos.TotalsCancelledNum });
        }

        [Fact]
        public void CreatesTheTerminalObjectBothWays()
        {
            // new BPOS1Lib() goes through the coclass, while the next line creates BPOS1LibClass
            // directly and uses it through IBPOS1Lib. The cast back checks that both ways reach
            // the same LibraryVersion.
            Assert.Contains("stand-in", new BPOS1Lib().LibraryVersion);
            IBPOS1Lib pos = new BPOS1LibClass();
            pos.CommOpen(1, 9600);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(pos.LibraryVersion, ((BPOS1LibClass)pos).LibraryVersion);
        }

        [Fact]
        public void OpensAndClosesTheLink()
        {
            var pos = new BPOS1Lib();
            // Each of the three ways to open a link is followed by a Ping. After CommClose the
            // Ping must fail with code 1. Port 65535 is accepted here, while 0 and 65536 are
            // refused in ErrorPathsGiveTheirCodes.
            pos.CommOpen(3, 115200);
            pos.Ping();
            Assert.Equal(0, pos.LastResult);
            pos.CommClose();
            pos.Ping();
            Assert.Equal(1, pos.LastErrorCode);
            pos.CommOpenAuto(9600);
            pos.Ping();
            Assert.Equal(0, pos.LastResult);
            pos.CommClose();
            pos.CommOpenTCP("127.0.0.1", "65535");
            pos.Ping();
            Assert.Equal(0, pos.LastResult);
        }

        [Fact]
        public void SaleIsConfirmedOrCancelled()
        {
            var pos = Open();
            // The third argument is the merchant, and TerminalID and MerchantID carry its number,
            // here 2. TrnStatus goes from 0 after the sale, to 1 after Confirm, and to 2 after
            // Cancel. The PAN keeps its first six and last four digits.
            pos.Purchase(1500, 200, 2);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(new uint[] { 1500, 200, 1 }, new[] { pos.Amount, pos.AddAmount, pos.InvoiceNum });
            Assert.Matches("^[0-9]{12}$", pos.RRN);
            Assert.Equal(6, pos.AuthCode.Length);
            Assert.Equal(1, pos.TxnType);
            Assert.Equal(0, pos.TrnStatus);
            Assert.Equal("T0000002", pos.TerminalID);
            Assert.Equal("M000000002", pos.MerchantID);
            Assert.Matches("^411111\\*{6}1111$", pos.PAN);
            Assert.True(System.DateTime.TryParseExact(pos.DateTime, "yyyy-MM-dd HH:mm:ss", null, 0, out _));
            Assert.Equal(1, pos.LastStatMsgCode);
            Assert.Equal("Approved", pos.LastStatMsgDescription);
            pos.Confirm();
            Assert.Equal(1, pos.TrnStatus);

            pos.Purchase(300, 0, 2);
            Assert.Equal(2u, pos.InvoiceNum);
            pos.Cancel();
            Assert.Equal(2, pos.TrnStatus);
            // The confirmed sale counts its AddAmount too: 1500 + 200 = 1700 in one debit. The
            // cancelled 300 counts only among the cancelled.
            Totals(pos, 2, 1700, 1, 0, 0, 300, 1);

            // The example sale: an amount that is not a whole number is refused as an invalid parameter.
            Assert.Equal(1, Example.Program.Main(new[] { "localhost", "2000", "15.00" }));
        }

        [Fact]
        public void RefundCountsAsCredit()
        {
            var pos = Open();
            // The refund is tied to the sale by its RRN and counts as credit including its
            // AddAmount: 700 + 50 = 750. The sale's 1500 stays in debit.
            pos.Purchase(1500, 0, 1);
            pos.Refund(700, 50, 1, pos.RRN);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(2, pos.TxnType);
            Totals(pos, 1, 1500, 1, 750, 1, 0, 0);
        }

        [Fact]
        public void VoidCancelsByInvoiceAndMerchant()
        {
            var pos = Open();
            // Voiding the first sale leaves its data in the properties (its invoice, TrnStatus 2)
            // and moves its 1000 from debit to cancelled, so only the 400 remains debit. Voiding
            // the same invoice again fails with 3.
            pos.Purchase(1000, 0, 1);
            uint first = pos.InvoiceNum;
            pos.Purchase(400, 0, 1);
            pos.Void(first, 1);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(first, pos.InvoiceNum);
            Assert.Equal(2, pos.TrnStatus);
            Totals(pos, 1, 400, 1, 0, 0, 1000, 1);
            pos.Void(first, 1);
            Assert.Equal(3, pos.LastErrorCode);
        }

        [Fact]
        public void CompletionCompletesAnEarlierTransaction()
        {
            var pos = Open();
            // Completion makes a new transaction with its own invoice and points back to the
            // original through CompletionInvoiceNum. Both count as debit: 1000 + 1200 = 2200 in 2.
            // The same RRN and invoice under merchant 2 are not found, giving 3.
            pos.Purchase(1000, 0, 3);
            uint inv = pos.InvoiceNum;
            string rrn = pos.RRN;
            pos.Completion(3, 1200, rrn, inv);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(inv, pos.CompletionInvoiceNum);
            Assert.Equal(3, pos.TxnType);
            Assert.NotEqual(inv, pos.InvoiceNum);
            Totals(pos, 3, 2200, 2, 0, 0, 0, 0);
            pos.Completion(2, 1200, rrn, inv);
            Assert.Equal(3, pos.LastErrorCode);
        }

        [Fact]
        public void CorrectTransactionReplacesTheAmounts()
        {
            var pos = Open();
            // CorrectTransaction replaces the last transaction's amounts rather than adding to
            // them: 1000 + 100 becomes 800 + 50, so the batch holds 850.
            pos.Purchase(1000, 100, 1);
            pos.CorrectTransaction(800, 50);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(new uint[] { 800, 50 }, new[] { pos.Amount, pos.AddAmount });
            Totals(pos, 1, 850, 1, 0, 0, 0, 0);
        }

        [Fact]
        public void ServicePaymentKeepsItsParameters()
        {
            var pos = Open();
            // The parameter string comes back unchanged in AddData. The service payment counts as
            // an ordinary debit of 300.
            pos.PurchaseService(1, 300, "phone=0991234567;operator=Kyivstar");
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(4, pos.TxnType);
            Assert.Equal("phone=0991234567;operator=Kyivstar", pos.AddData);
            Totals(pos, 1, 300, 1, 0, 0, 0, 0);
        }

        [Fact]
        public void AccountsTakeDepositsAndCashAdvances()
        {
            var pos = Open();
            // Balance depends on the last argument, not on the currency code. Under 3 it is 5000
            // deposited minus 2000 advanced = 3000 even when asked in "840", while under 4 it is
            // 0. CurrencyCode echoes the code asked for. The advance counts as debit and the
            // deposit as credit.
            pos.Deposit(1, 5000, "980", 3);
            Assert.Equal(5, pos.TxnType);
            pos.CashAdvance(1, 2000, "980", 3);
            Assert.Equal(6, pos.TxnType);
            pos.Balance(1, "840", 3);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(3000u, pos.Amount);
            Assert.Equal("840", pos.CurrencyCode);
            pos.Balance(1, "980", 4);
            Assert.Equal(0u, pos.Amount);
            Totals(pos, 1, 2000, 1, 5000, 1, 0, 0);
        }

        [Fact]
        public void ReadsTheCard()
        {
            // Each kind of card read sets its own fields and clears the ones the others set.
            // ReadBankCard adds a lowercase hex PanHash and empties Track3, and IdentifyCard
            // empties PanHash again.
            var pos = Open();
            Assert.Equal("", pos.PAN);
            pos.ReadCard();
            Assert.Matches("^411111\\*{6}1111$", pos.PAN);
            Assert.NotEqual("", pos.Track3);
            Assert.NotEqual("", pos.CardHolder);
            Assert.NotEqual("", pos.IssuerName);
            Assert.NotEqual("", pos.ExpDate);
            Assert.NotEqual("", pos.emvAID);
            Assert.NotEqual(0, pos.EntryMode);
            pos.ReadBankCard();
            Assert.Matches("^[0-9a-f]+$", pos.PanHash);
            Assert.Equal("", pos.Track3);
            pos.IdentifyCard(1, "978", 0);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal("978", pos.CurrencyCode);
            Assert.Equal("", pos.PanHash);
        }

        [Fact]
        public void SettlementClosesOneMerchantsBatch()
        {
            var pos = Open();
            // Settlement closes only merchant 1's batch. It reports that batch's totals, 1000
            // debit and 300 credit, moves the batch number from 1 to 2 and zeroes merchant 1's
            // totals. Merchant 2's 500 sale stays as the single remaining transaction.
            pos.Purchase(1000, 0, 1);
            pos.Refund(300, 0, 1, pos.RRN);
            pos.Purchase(500, 0, 2);
            Assert.Equal(1u, pos.TrnBatchNum);
            pos.Settlement(1);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(new uint[] { 1000, 1, 300, 1 }, new[] { pos.TotalsDebitAmt, pos.TotalsDebitNum, pos.TotalsCreditAmt, pos.TotalsCreditNum });
            Assert.Equal(2u, pos.TrnBatchNum);
            Totals(pos, 1, 0, 0, 0, 0, 0, 0);
            pos.GetTxnNum();
            Assert.Equal(1u, pos.TxnNum);
            Assert.Equal(500u, pos.Amount);
            pos.PrintLastSettleCopy(1);
            Assert.Equal(1, pos.SlipPrinted);
            // The settlement slip lists each total as kind, count, then amount.
            Assert.Contains("DEBIT 1 1000", pos.Receipt);
            Assert.Contains("CREDIT 1 300", pos.Receipt);
        }

        [Fact]
        public void PrintsReports()
        {
            var pos = Open();
            pos.Purchase(1500, 0, 1);
            string rrn = pos.RRN;
            pos.Purchase(250, 0, 1);
            // The batch slip sums both sales: 2 debits totalling 1500 + 250 = 1750. The journal
            // lists every transaction's RRN. SlipPrinted describes only the latest call, so a Ping
            // sets it back to 0. Without a settlement there is no copy to print, giving 3.
            pos.PrintBatchTotals(1);
            Assert.Equal(1, pos.SlipPrinted);
            Assert.Contains("DEBIT 2 1750", pos.Receipt);
            pos.PrintBatchJournal(1);
            Assert.Equal(1, pos.SlipPrinted);
            Assert.Contains(rrn, pos.Receipt);
            Assert.Contains(pos.RRN, pos.Receipt);
            pos.Ping();
            Assert.Equal(0, pos.SlipPrinted);
            pos.PrintLastSettleCopy(1);
            Assert.Equal(3, pos.LastErrorCode);
        }

        [Fact]
        public void LooksUpTransactions()
        {
            var pos = Open();
            // Invoice numbers run across all merchants, so the merchant 5 sale gets invoice 2, and
            // GetTxnNum counts both. GetTxnDataByOrder counts from 1. An invoice looked up under
            // the wrong merchant, or an order past the count, gives 3.
            pos.Purchase(1000, 0, 1);
            uint first = pos.InvoiceNum;
            pos.Purchase(2000, 0, 5);
            pos.GetTxnNum();
            Assert.Equal(2u, pos.TxnNum);
            pos.GetTxnDataByOrder(1);
            Assert.Equal(1000u, pos.Amount);
            pos.GetTxnDataByInv(2, 5);
            Assert.Equal(2000u, pos.Amount);
            pos.GetTxnDataByInv(first, 5);
            Assert.Equal(3, pos.LastErrorCode);
            pos.GetTxnDataByOrder(3);
            Assert.Equal(3, pos.LastErrorCode);
        }

        [Fact]
        public void ReceiptsCarryTheExtraPrintData()
        {
            var pos = Open();
            // The extra print data is appended at the end of later receipts, and Cyrillic text
            // must survive the round trip. ReqReceiptByInv(1, 1) fetches the first sale's receipt
            // even after a later sale has replaced the current one.
            pos.SetExtraPrintData("Дякуємо за покупку");
            pos.Purchase(1500, 0, 1);
            string rrn = pos.RRN;
            pos.ReqCurrReceipt();
            Assert.Contains("AMOUNT 1500", pos.Receipt);
            Assert.Contains(rrn, pos.Receipt);
            Assert.EndsWith("Дякуємо за покупку", pos.Receipt);
            pos.Purchase(99, 0, 1);
            pos.ReqReceiptByInv(1, 1);
            Assert.Contains(rrn, pos.Receipt);
            Assert.Contains("AMOUNT 1500", pos.Receipt);
        }

        [Fact]
        public void DrivesTheScreen()
        {
            var pos = Open();
            // Screen commands need control mode. DisplayText returns the composed screen in
            // LastStatMsgDescription with status code 2. "abcdefgh" placed at column 15 is cut to
            // five characters, which puts the line width at 20.
            pos.SetControlMode(true);
            pos.SetLine(0, 0, "Сума: 15,00 €", 0);
            pos.SetLine(2, 15, "abcdefgh", 1);
            pos.DisplayText(1);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal(2, pos.LastStatMsgCode);
            Assert.Equal("Сума: 15,00 €\n\n               abcde\n", pos.LastStatMsgDescription);
            pos.SetScreen(1);
            Assert.Equal("Insert card", pos.LastStatMsgDescription);
            Keypad((byte)'5');
            // ReadKey takes one byte from standard input, which Keypad has filled with '5'.
            pos.ReadKey(1);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal((byte)'5', pos.Key);
            // A key that comes while another thread collects garbage: Mono's signals must not cut the wait short.
            int typing = Keyboard();
            // The typist thread runs collections first, so ReadKey(5) is already waiting when the
            // key arrives. The thread is joined before the asserts so that its write has finished.
            var typist = new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 20; i++)
                    GC.Collect();
                write(typing, new[] { (byte)'7' }, (IntPtr)1);
                close(typing);
            });
            typist.Start();
            pos.ReadKey(5);
            typist.Join();
            Assert.Equal(0, pos.LastResult);
            Assert.Equal((byte)'7', pos.Key);
            // Row 4 is outside the screen and is refused as an invalid parameter. After control
            // mode is turned off, DisplayText fails with 5.
            pos.SetLine(4, 0, "x", 0);
            Assert.Equal(2, pos.LastErrorCode);
            pos.SetControlMode(false);
            pos.DisplayText(0);
            Assert.Equal(5, pos.LastErrorCode);
        }

        [Fact]
        public void ReportsTheTerminalsHealth()
        {
            // TermStatus is 1 in control mode and 3 once an application is selected.
            // CheckConnection(4) switches the IDs to merchant 4's. The status given to
            // ExchangeStatuses shows up in TerminalInfo, whose terminal ID follows the merchant of
            // the later purchase, 1.
            var pos = Open();
            pos.Ping();
            Assert.Equal(0, pos.LastResult);
            pos.SetControlMode(true);
            pos.CheckTerminal();
            Assert.Equal(1, pos.TermStatus);
            pos.SelectApp("loyalty", 1);
            pos.CheckTerminal();
            Assert.Equal(3, pos.TermStatus);
            pos.CheckConnection(4);
            Assert.Equal("T0000004", pos.TerminalID);
            Assert.Equal("M000000004", pos.MerchantID);
            pos.ExchangeStatuses(7);
            pos.Purchase(100, 0, 1);
            pos.POSGetInfo();
            Assert.Equal("TERMINAL T0000001\nBATCH 1\nTRANSACTIONS 1\nECR STATUS 7", pos.TerminalInfo);
        }

        [Fact]
        public void RunsApplicationsAndScenarios()
        {
            var pos = Open();
            // StartScenario answers with the application name, scenario number and data.
            // POSExTransaction returns the XML set before it in AddData, and without that XML it
            // fails with 2. After CloseApp, scenarios fail with 8.
            pos.SelectApp("loyalty", 2);
            pos.StartScenario(5, "points=10");
            Assert.Equal(0, pos.LastResult);
            Assert.Equal("loyalty scenario 5: points=10", pos.ScenarioData);
            pos.SetExtraXmlData("<txn><bonus>10</bonus></txn>");
            pos.POSExTransaction();
            Assert.Equal(0, pos.LastResult);
            Assert.Equal("<txn><bonus>10</bonus></txn>", pos.AddData);
            pos.CloseApp();
            pos.StartScenario(5, "points=10");
            Assert.Equal(8, pos.LastErrorCode);
        }

        [Fact]
        public void SendsAndReadsBackAFile()
        {
            var pos = Open();
            // Before any file is sent, DataFile is null, not an empty string. The temporary file
            // is deleted at the end.
            pos.ReqDataFile();
            Assert.Null(pos.DataFile);
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "price list\nкава 45,00\n");
            pos.SendFile(path, 1, 2);
            Assert.Equal(0, pos.LastResult);
            pos.ReqDataFile();
            Assert.Equal("price list\nкава 45,00\n", pos.DataFile);
            // Bytes that are not UTF-8 (here Latin-1) come back as themselves.
            File.WriteAllBytes(path, new byte[] { (byte)'c', (byte)'a', (byte)'f', 0xE9, (byte)'\n' });
            pos.SendFile(path, 1, 2);
            pos.ReqDataFile();
            Assert.Equal("caf\u00e9\n", pos.DataFile);
            File.Delete(path);
        }

        [Fact]
        public void ErrorsComeWithTheirDescriptionAndLanguage()
        {
            // A new object with no link fails Ping with both LastResult and LastErrorCode equal to
            // 1. SetErrorLang itself succeeds and clears the description, and later errors are
            // described in language 1, Spanish. Language 2 is refused with code 2, described in
            // the language still in force.
            var pos = new BPOS1Lib();
            pos.Ping();
            Assert.Equal(new byte[] { 1, 1 }, new[] { pos.LastResult, pos.LastErrorCode });
            Assert.Equal("No connection to the terminal", pos.LastErrorDescription);
            pos.SetErrorLang(1);
            Assert.Equal(0, pos.LastResult);
            Assert.Equal("", pos.LastErrorDescription);
            pos.Ping();
            Assert.Equal("Sin conexión con el terminal", pos.LastErrorDescription);
            pos.SetErrorLang(2);
            Assert.Equal(2, pos.LastErrorCode);
            Assert.Equal("Parámetro no válido", pos.LastErrorDescription);
            pos.SetErrorLang(0);
            pos.CommOpen(1, 9600);
            // After switching back to language 0, the status of the last purchase, 1 "Approved",
            // is still there after a Ping.
            pos.Purchase(10, 0, 1);
            pos.Ping();
            Assert.Equal(1, pos.LastStatMsgCode);
            Assert.Equal("Approved", pos.LastStatMsgDescription);
        }

        [Fact]
        public void ErrorPathsGiveTheirCodes()
        {
            // Without a link a purchase fails with 1. Ports that are not numbers from 1 to 65535,
            // an empty host, COM port 0 and baud rate 0 are all refused with 2. The rest of the
            // test runs on the auto-opened link.
            var pos = new BPOS1Lib();
            pos.Purchase(100, 0, 1);
            Assert.Equal(1, pos.LastErrorCode);
            foreach (var port in new[] { "x", "0", "65536", "" })
            {
                pos.CommOpenTCP("localhost", port);
                Assert.Equal(2, pos.LastErrorCode);
            }
            pos.CommOpenTCP("", "2000");
            Assert.Equal(2, pos.LastErrorCode);
            pos.CommOpen(0, 9600);
            Assert.Equal(2, pos.LastErrorCode);
            pos.CommOpenAuto(0);
            Assert.Equal(2, pos.LastErrorCode);
            pos.CommOpenAuto(9600);

            // With no transaction yet, Confirm, CorrectTransaction and ReqCurrReceipt give 3. An
            // advance of 101 against 100 deposited under 0 gives 4. Once the deposit exists,
            // CorrectTransaction(0, 0) fails on the zero amounts with 2 instead.
            pos.Purchase(0, 0, 1);
            Assert.Equal(2, pos.LastErrorCode);
            pos.Refund(100, 0, 1, "");
            Assert.Equal(2, pos.LastErrorCode);
            pos.Confirm();
            Assert.Equal(3, pos.LastErrorCode);
            pos.CorrectTransaction(100, 0);
            Assert.Equal(3, pos.LastErrorCode);
            pos.ReqCurrReceipt();
            Assert.Equal(3, pos.LastErrorCode);
            pos.Void(42, 1);
            Assert.Equal(3, pos.LastErrorCode);
            pos.Deposit(1, 100, "", 0);
            Assert.Equal(2, pos.LastErrorCode);
            pos.Deposit(1, 100, "980", 0);
            pos.CashAdvance(1, 101, "980", 0);
            Assert.Equal(4, pos.LastErrorCode);
            pos.CorrectTransaction(0, 0);
            Assert.Equal(2, pos.LastErrorCode);
            pos.SetLine(0, 0, "x", 0);
            Assert.Equal(5, pos.LastErrorCode);
            pos.SetControlMode(true);
            // An empty keypad makes ReadKey(0) end with code 6 and Key 0.
            Keypad();
            pos.ReadKey(0);
            Assert.Equal(6, pos.LastErrorCode);
            Assert.Equal(0, pos.Key);
            pos.SetScreen(3);
            Assert.Equal(2, pos.LastErrorCode);
            pos.SendFile("/nonexistent/file.txt", 1, 1);
            Assert.Equal(7, pos.LastErrorCode);
            pos.CloseApp();
            Assert.Equal(8, pos.LastErrorCode);
            pos.SelectApp("", 1);
            Assert.Equal(2, pos.LastErrorCode);
            pos.POSExTransaction();
            Assert.Equal(2, pos.LastErrorCode);
        }

        [Fact]
        public void LogsEachOperationByName()
        {
            var pos = Open();
            string path = Path.GetTempFileName();
            // Logging records the name of each later call on its own line, including the
            // useLogging call that turns it off. The call that turns it on and the Ping after it
            // are not logged. A log path in a missing directory gives 7.
            pos.useLogging(1, path);
            Assert.Equal(0, pos.LastResult);
            pos.Purchase(100, 0, 1);
            pos.GetTxnNum();
            pos.useLogging(0, "");
            pos.Ping();
            Assert.Equal("Purchase\nGetTxnNum\nuseLogging\n", File.ReadAllText(path));
            File.Delete(path);
            pos.useLogging(1, "/nonexistent/dir/log.txt");
            Assert.Equal(7, pos.LastErrorCode);
        }

        [Fact]
        public void MacKeyEncryptsTheCardData()
        {
            // CryptedData stays empty until a MAC key is set. It is then 32 lowercase hex
            // characters, and it differs when the key differs. Mode 0 turns it off again, and mode
            // 2 is refused with 2.
            var pos = Open();
            pos.ReadBankCard();
            Assert.Equal("", pos.CryptedData);
            pos.UseMac(1, "k1");
            Assert.Equal(0, pos.LastResult);
            pos.ReadBankCard();
            string first = pos.CryptedData;
            Assert.Matches("^[0-9a-f]{32}$", first);
            pos.UseMac(1, "other key");
            pos.ReadBankCard();
            Assert.NotEqual(first, pos.CryptedData);
            pos.UseMac(0, "");
            pos.ReadBankCard();
            Assert.Equal("", pos.CryptedData);
            pos.UseMac(2, "");
            Assert.Equal(2, pos.LastErrorCode);
        }
    }
}
