/*
 * A sale as a point-of-sale program runs it: open the link to the terminal, purchase, confirm,
 * print the receipt and the batch's debit total, close the link. Arguments: host, port, amount.
 */
using System;
using ECRCommXLib;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Example host port amount");
                return 2;
            }

            // An amount that is not a whole number goes as 0, which the terminal refuses.
            uint.TryParse(args[2], out uint amount);
            var pos = new BPOS1Lib();
            pos.CommOpenTCP(args[0], args[1]);
            if (pos.LastResult == 0)
                pos.Purchase(amount, 0, 1);
            if (pos.LastResult != 0)
            {
                Console.WriteLine($"error {pos.LastErrorCode}: {pos.LastErrorDescription}");
                return 1;
            }

            pos.Confirm();
            pos.ReqCurrReceipt();
            Console.WriteLine(pos.Receipt);
            pos.GetBatchTotals(1);
            Console.WriteLine($"debit total {pos.TotalsDebitAmt} in {pos.TotalsDebitNum} transaction(s)");
            pos.CommClose();
            return 0;
        }
    }
}
