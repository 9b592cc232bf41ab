/*
 * Posts JSON to the program's HTTP listener on port 18081 and checks what reaches the receipt
 * printer end: sale receipts, the cash flow page and event receipts. Each test captures only the
 * bytes written during its own request, so earlier printer output doesn't count. Layout is checked
 * through whole padded lines in the 48 columns of the dashed rules. Failing or empty requests are
 * checked too, for both their reply code and the absence of output.
 */
using System.Linq;
using System.Text;
using Xunit;

namespace CheckInClient.Tests
{
    [Collection("Kiosk")]
    public class PointOfSaleTests
    {
        /// <summary>
        /// One sale of two products in two tax classes. Each test replaces PAYMENT with its own
        /// payment method.
        /// </summary>
        private const string Receipt = @"{""result"": [{""product_name"": ""Protein Bar"", ""product_count"": 2, ""invoice_vat"": 9, ""invoice_price"": 5.00},
              {""product_name"": ""Water"", ""product_count"": 1, ""invoice_vat"": 21, ""invoice_price"": 1.50}],
            ""products"": [{""product_price"": 2.50, ""total_product_price"": 5.00, ""tax"": 0.41}, {""product_price"": 1.50, ""total_product_price"": 1.50, ""tax"": 0.26}],
            ""salesperson"": ""Sam"", ""payment_method"": ""PAYMENT"",
            ""tax"": [{""club_tax_perc"": 9, ""club_tax_name"": ""VAT low""}, {""club_tax_perc"": 21, ""club_tax_name"": ""VAT high""}],
            ""currency"": ""EUR"", ""currency_sign"": ""E"", ""total_price"": 17.10, ""footer_text"": """",
            ""address_row1"": ""Sportclub"", ""address_row2"": ""Sample Street 1"", ""address_row3"": ""Sampletown"",
            ""invoice_id"": ""2026-0042"", ""club_taxes"": {""9.00"": ""0.41""},
            ""translations"": {""amount"": ""Amount"", ""date"": ""Date"", ""sale"": ""Sale"", ""description"": ""Description"", ""price"": ""Price"",
              ""total"": ""Total"", ""subtotal"": ""Subtotal"", ""taxes"": ""Taxes"", ""paymentmethod"": ""Payment method"", ""employee"": ""Employee"", ""invoiceid"": ""Invoice""},
            ""timestamp"": ""2026-12-14 10:15""}";

        [Theory]
        [InlineData("cash", 7)]
        [InlineData("card", 0)]
        public void AReceiptIsPrintedWithItsTaxLinesAndThePaymentByte(string payment, byte drawer)
        {
            // Set inside the action, so it holds the listener's reply code once Sent returns.
            int status = 0;
            // Kept to show that a card payment adds no history row.
            System.Windows.Forms.Panel lastRow = Program.historyForm.currentPanel;
            // Sent waits for at least 100 printed bytes, then its fixed pause lets the rest
            // arrive.
            byte[] printed = Kiosk.Sent("printer", 100, () => status = Kiosk.Post("/receipt", Receipt.Replace("PAYMENT", payment)));
            string text = Encoding.ASCII.GetString(printed);

            Assert.Equal(200, status);
            // The receipt ends with the payment byte from InlineData (7 for cash, 0 for card),
            // followed by 23.
            Assert.Equal(new byte[] { drawer, 23 }, printed.Skip(printed.Length - 2));
            Assert.Contains("Invoice: 2026-0042              2026-12-14 10:15\n", text);
            // One line a product, in the columns of the header row; names are cut to 8 characters.
            string dashes = new string('-', 48);
            // The count comes from product_count in result, and both prices come from the matching
            // entry of products. For example, 2 bars at 2.50 each show as 5.00.
            Assert.Contains(dashes + "\n2         Protein           2.50            5.00\n1         Water             1.50            1.50\n" + dashes, text);
            // The tax total is looked up by the percentage as "0.00"; 21.00 has no entry.
            Assert.Contains("\nVAT low                     9.00%           0.41\n", text);
            Assert.Contains("\nVAT high                    21.00%          0.00\n", text);
            // The line uses the currency code rather than currency_sign. It prints total_price as
            // given, 17.10, not the 6.50 that the product lines add up to.
            Assert.Contains("Total                                  EUR 17.10\n", text);
            Assert.Contains("Payment method: " + payment + "\nEmployee: Sam\n", text);
            Assert.Contains("Thank you for visiting Sportclub!", text);
            // Only cash opens the register, which the history shows.
            if (payment == "cash")
            {
                Assert.Equal("Register opened", Program.historyForm.currentPanel.Controls["name"].Text);
            }
            else
            {
                // No row was added, so currentPanel is still the same object.
                Assert.Same(lastRow, Program.historyForm.currentPanel);
            }
        }

        [Fact]
        public void APrintoutPrintsTheCashFlowPage()
        {
            int status = 0;
            // Only salesperson and invoice_id are posted, and each appears on its own line of the
            // page.
            string text = Encoding.ASCII.GetString(Kiosk.Sent("printer", 100, () => status = Kiosk.Post("/printout", @"{""salesperson"": ""Sam"", ""invoice_id"": ""CF-7""}")));

            Assert.Equal(200, status);
            Assert.StartsWith("Cashflow\nexamplegym.example\n", text);
            Assert.Contains("\nSam\nCF-7\n", text);
        }

        [Theory]
        [InlineData(7001, "Name:                                Anna Jansen\n")]
        [InlineData(7002, "Name:                         Eva Visser (guest)\n")]
        public void AnEventReceiptPrintsTheMemberOrGuestAndTheInstructor(int participant, string nameLine)
        {
            // 7001 is a member and 7002 a guest, shown with " (guest)" after the name. The title
            // is centred: (48 − 8) / 2 = 20 spaces come before the 8-letter event name.
            string text = Encoding.ASCII.GetString(Kiosk.Sent("printer", 100, () => Kiosk.Post("/eventreceipt", "{\"event_participant_id\": " + participant + "}")));

            Assert.Contains("\n                    Spinning\n", text);
            Assert.Contains("Start:                          2026-12-14 18:00\n", text);
            Assert.Contains(nameLine, text);
            Assert.Contains("Instructor:                            Dana Smit\n", text);
        }

        [Theory]
        [InlineData(9999)]
        [InlineData(7003)]
        public void AnEventReceiptPrintsNothingForNoneOrSeveralParticipants(int participant)
        {
            int status = 0;
            // 9999 matches no participant and 7003 matches several. Both get 200 and print
            // nothing.
            Assert.Empty(Kiosk.Sent("printer", 0, () => status = Kiosk.Post("/eventreceipt", "{\"event_participant_id\": " + participant + "}")));
            Assert.Equal(200, status);
        }

        [Fact]
        public void ARequestThatFailsIsAnswered500AndTheListenerGoesOn()
        {
            // An empty object gets 500 and no printer output. The request after it is still
            // answered, so the listener keeps running after a failure.
            Assert.Empty(Kiosk.Sent("printer", 0, () => Assert.Equal(500, Kiosk.Post("/receipt", "{}"))));
            Assert.Equal(200, Kiosk.Post("/eventreceipt", "{\"event_participant_id\": 9999}"));
        }
    }
}
