/*
 * Builds printable receipts for a sale by filling tagged placeholders in a text template from
 * Resources with values from a dynamic input bag, then hands the ASCII bytes to
 * PointOfSaleListener along with the COM port from settings. createReceipt first reads the
 * "result" entries for trimmed names and counts. It then walks "products" in step with them for
 * prices, lays out fixed-width columns, adds tax lines and applies the translations.
 * createPrintout fills a separate cash-flow template with fixed text. Neither method keeps state
 * between calls beyond the single shared instance.
 */
namespace CheckInClient
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    class PointOfSaleReceipt
    {
        /// <summary>
        /// Set on the first read of Instance and reused after that.
        /// </summary>
        private static PointOfSaleReceipt singleton_instance;

        public static PointOfSaleReceipt Instance
        {
            get
            {
                // Lazy creation has no locking, so every caller is assumed to be on one thread.
                if (singleton_instance == null)
                {
                    singleton_instance = new PointOfSaleReceipt();
                }
                return singleton_instance;
            }
        }

        private PointOfSaleReceipt() { }

        /// <summary>
        /// Takes the whole sale as a dynamic object; a missing key or a value of the wrong type
        /// throws here, and nothing is printed.
        /// </summary>
        public void createReceipt(dynamic input)
        {
            string receipt = File.ReadAllText("Resources/receipt_template.bin");
            object[] invoiceProducts = (object[])input["result"];
            var productList = new List<Product>();
            for (int i = 0; i < invoiceProducts.Length; i++)
            {
                var product = (Dictionary<string, object>)invoiceProducts[i];
                String name = Convert.ToString(product["product_name"]);
                // Names are cut to 8 characters so they stay inside the 17-wide description
                // column, e.g. "Protein Bar" becomes "Protein ".
                if (name.Length > 8) name = name.Substring(0, 8);
                String amount = Convert.ToString(product["product_count"]);
                String tax = Convert.ToString(product["invoice_vat"]);
                String price = Convert.ToString(product["invoice_price"]);
                productList.Add(new Product(name, amount, tax, price));
            }
            object[] products = (object[])input["products"];
            String salesperson = input["salesperson"];
            String payMethod = input["payment_method"];
            object[] taxInfo = (object[])input["tax"];
            String currency = input["currency"];
            String currencyRep = input["currency_sign"];
            double totalPrice = (double)input["total_price"];
            String footerText = input["footer_text"];
            String invoice_address = input["address_row1"];
            // Rows are joined with "\n" in order, so an empty row still adds a blank line under
            // the address.
            String[] addressLines = {
                input["address_row1"],
                input["address_row2"],
                input["address_row3"]
            };
            String invoiceGymAddress = string.Empty;
            invoiceGymAddress += String.Join("\n", addressLines);

            String comport = Properties.Settings.Default.receipt_printer_comport;
            String productCalc = string.Empty;

            String taxLines = string.Empty;

            String invoiceId = input["invoice_id"];

            Dictionary<String, Object> clubTaxes = input["club_taxes"];

            Dictionary<String, Object> translations = input["translations"];
            String amounttext = translations["amount"].ToString() ;
            String datetext = translations["date"].ToString() + ": ";
            String sale = translations["sale"].ToString();
            String descriptiontext = translations["description"].ToString();
            String pricetext = translations["price"].ToString();
            String totaltext = translations["total"].ToString();
            String subtotaltext = translations["subtotal"].ToString();
            String taxestext = translations["taxes"].ToString();
            String paymentmethod = translations["paymentmethod"].ToString() + ": ";
            String employee = translations["employee"].ToString() + ": ";
            String invoicenr = translations["invoiceid"].ToString() + ": ";

            String invoiceDate = input["timestamp"];

            // productList[i] pairs each "products" entry with the "result" entry at the same
            // index, so both arrays must have the same order and "result" must be at least as
            // long.
            for (int i = 0; i < products.Length; i++)
            {
                var product = (Dictionary<string, object>)products[i];
                decimal productPriceFormat = Convert.ToDecimal(product["product_price"]);
                String productPrice = productPriceFormat.ToString("0.00");
                decimal totalProductPriceFormat = Convert.ToDecimal(product["total_product_price"]);
                String productTotalProductPrice = totalProductPriceFormat.ToString("0.00");
                decimal productTaxFormat = Convert.ToDecimal(product["tax"]);
                String productTax = productTaxFormat.ToString("0.00");
                if (i > 0) productCalc += "\n";
                // Columns are 9, 17, 8 and 11 wide, plus three spaces, which makes 48 characters.
                // The ":0.00" has no effect because the value is already a string. A value longer
                // than its width pushes the rest of the row right instead of being cut.
                productCalc += String.Format("{0,-9} {1,-17} {2, -8} {3,11:0.00}", productList[i].amount, productList[i].name, productPrice, productTotalProductPrice);
            }

            var listOfTaxes = new List<Taxes>();

            // Each tax rate is formatted to two decimals and used as the key into club_taxes. For
            // example, a rate of 21 gives the key "21.00", and a rate with no entry shows "0.00".
            // Formatting uses the current culture, so the keys must use the same decimal
            // separator.
            for (int i = 0; i < taxInfo.Length; i++)
            {
                var tax = (Dictionary<string, object>)taxInfo[i];
                decimal taxPercentage = Convert.ToDecimal(tax["club_tax_perc"]);
                String taxPercentageFormat = taxPercentage.ToString("0.00");
                String totalFromPercentage = (clubTaxes.ContainsKey(taxPercentageFormat)) ? clubTaxes[taxPercentageFormat].ToString() : "0.00";

                listOfTaxes.Add(new Taxes((String)tax["club_tax_name"], taxPercentageFormat + "%", totalFromPercentage));
            }

            foreach (Taxes taxation in listOfTaxes)
            {
                // Each line starts with "\n" so that the block follows straight after the "taxes"
                // heading it is appended to below. The widths 27, 10 and 9 plus two spaces also
                // give 48 characters.
                taxLines += String.Format("\n{0,-27} {1, -10} {2,9:0.00}", taxation.name, taxation.percentage, taxation.total);
            }

            // Replace swaps every instance of a tag, and a tag missing from the template is simply
            // left out.
            receipt = receipt.Replace("<sale>", sale);
            receipt = receipt.Replace("<gymAddress>", invoiceGymAddress);
            // The invoice label and id are left-aligned in 26 characters and the timestamp string
            // is right-aligned in 21.
            receipt = receipt.Replace("<date>", String.Format("{0,-26} {1,21:0.00}", invoicenr + invoiceId, invoiceDate));
            receipt = receipt.Replace("<topRow>", String.Format("{0,-9} {1,-17} {2, -8} {3,11:0.00}", amounttext, descriptiontext, pricetext, totaltext));
            receipt = receipt.Replace("<products>", productCalc);
            // The currency text becomes part of a custom numeric format followed by a space and
            // two decimals. The subtotal and total rows both show totalPrice.
            receipt = receipt.Replace("<subtotal>", String.Format("{0,-36} {1,11:0.00}", subtotaltext, totalPrice.ToString(currency + " 0.00")));
            receipt = receipt.Replace("<taxPrice>", String.Format(taxestext + taxLines));
            receipt = receipt.Replace("<totalPrice>", String.Format("{0,-36} {1,11:0.00}", totaltext, totalPrice.ToString(currency + " 0.00")));
            receipt = receipt.Replace("<payMethod>", paymentmethod + payMethod);
            receipt = receipt.Replace("<cashierName>", employee + salesperson);
            receipt = receipt.Replace("<invoiceID>", invoiceId);
            // The footer is the translated "footertext" value followed by the first address row
            // and "!".
            receipt = receipt.Replace("<footerText>", Language.Instance.GetVar("footertext") + invoice_address +"!");

            // Encoding.ASCII turns any character outside ASCII, such as accented names, into '?'.
            var receiptToPrint = Encoding.ASCII.GetBytes(receipt);
            // Two bytes are added after the text: the second-to-last depends on the payment method
            // and the last is always 23.
            Array.Resize<byte>(ref receiptToPrint, receiptToPrint.Length + 2);
            // Only the exact lowercase string "cash" sets byte 7 and writes a "Register opened"
            // entry to the history log.
            if (payMethod == "cash")
            {
                receiptToPrint[receiptToPrint.Length - 2] = 7;
                Program.historyForm.newLog("", "Register opened", "Resources/register.png", "", null);
            }
            else receiptToPrint[receiptToPrint.Length - 2] = 0;
            receiptToPrint[receiptToPrint.Length - 1] = 23;
            
            if (productList != null)
                PointOfSaleListener.Instance.StartPrinting(receiptToPrint, comport);
        }

        /// <summary>
        /// Prints a cash-flow summary from the fixed address and overview lines in the code. Only
        /// salesperson, invoice_id and the current time come from outside.
        /// </summary>
        public void createPrintout(dynamic input)
        {
            String salesperson = input["salesperson"];
            String invoiceID = input["invoice_id"];
            string cashFlow = File.ReadAllText("Resources/cashflow_template.bin");
            String[] addressLines = { "examplegym.example", "Sample Street 1", "Sampletown" };
            String[] overviewLines = { "Contant:                   EUR641,43", "Pin:                         EUR487.96", "Bankoverschrijving:  EUR287.89", "Incasso:                  EUR489,98", "Cheque:                  EUR0,00", "", "Totaal:                    EUR2.145.56" };

            String invoiceGymAddress = string.Empty;
            String OverviewMoneyType = string.Empty;

            OverviewMoneyType += String.Join("\n", overviewLines);
            invoiceGymAddress += String.Join("\n", addressLines);

            // The date uses DateTime.Now in the current culture's default format, not a timestamp
            // from the input.
            String invoiceDate = DateTime.Now.ToString();
            String comport = Properties.Settings.Default.receipt_printer_comport;

            cashFlow = cashFlow.Replace("<sale>", "Cashflow");
            cashFlow = cashFlow.Replace("<gymAddress>", invoiceGymAddress);
            cashFlow = cashFlow.Replace("<overview>", OverviewMoneyType);
            // The translated "date" text is joined directly to the time with no separator added
            // here.
            cashFlow = cashFlow.Replace("<date>", Language.Instance.GetVar("date") + invoiceDate);
            cashFlow = cashFlow.Replace("<cashiers>", salesperson);
            cashFlow = cashFlow.Replace("<invoiceID>", invoiceID);

            // Unlike createReceipt, no trailing bytes are added before the data is sent to the
            // printer.
            var receiptToPrint = Encoding.ASCII.GetBytes(cashFlow);
            PointOfSaleListener.Instance.StartPrinting(receiptToPrint, comport);
        }
        /// <summary>
        /// Holds one invoice line as strings taken from "result". Only name and amount are read
        /// when the lines are built.
        /// </summary>
        private class Product
        {
            public String name;
            public String amount;
            public String tax;
            public String totalprice;

            public Product(String name, String amount, String tax, String totalprice)
            {
                this.name = name;
                this.amount = amount;
                this.tax = tax;
                this.totalprice = totalprice;
            }
        }

        /// <summary>
        /// Holds one row for the tax block: the display name, the percentage with "%" and the
        /// summed amount as text.
        /// </summary>
        private class Taxes
        {
            public String name;
            public String percentage;
            public String total;

            public Taxes(String name, String percentage, String total)
            {
                this.name = name;
                this.percentage = percentage;
                this.total = total;
            }
        }
    }
}
