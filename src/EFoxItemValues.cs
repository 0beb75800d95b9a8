namespace Telbetec.FiscalPrinterComm
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;

    /// <summary>Specifies all necessary basic item information to print.</summary>
    public sealed class EFoxItemValues
    {
        /// <summary>
        /// Price and Quantity must lie strictly between 0 and 1000000. UnitPrice may equal 1000000.
        /// </summary>
        private const int maxPrice = 1000000;

        private const int maxQuantity = 1000000;

        /// <summary>
        /// Lengths count UTF-16 code units, as string.Length does.
        /// </summary>
        private const int maxTextLength = 80;

        private const int maxUnitLength = 3;

        /// <summary>
        /// Name needs text; the optional lines and the unit name use 0, which lets null or empty
        /// through.
        /// </summary>
        private const int minNameLength = 1;

        private const int noTextAllowedMinimum = 0;

        private string name;

        private string reference;

        private decimal totalPrice;

        private decimal quantity;

        private SpecialRegulationType specialRegulation;

        private string unitName;

        private decimal unitPrice;

        private int vatId;

        private string postLine;

        private string preLine;

        /// <summary>Initializes a new instance of the <see cref="EFoxItemValues"/> class.</summary>
        /// <param name="name">The name of item.</param>
        /// <param name="price">The final price of item.</param>
        /// <param name="vatId">The VAT rate identifier (see <see cref="EFoxFiscalPrinter.SetVatValue(int, decimal)"/>).</param>
        public EFoxItemValues(string name, decimal price, int vatId)
        {
            // Every argument is checked before any field is set, so a failed construction throws
            // without leaving a partly built object.
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (!IsValidText(name, minNameLength, maxTextLength))
            {
                throw new ArgumentOutOfRangeException(nameof(name));
            }

            if (price <= 0M || price >= maxPrice)
            {
                throw new ArgumentOutOfRangeException(nameof(price));
            }

            // VAT identifiers run from 1 to 8, the same range the VatId setter enforces.
            if (vatId <= 0 || vatId > 8)
            {
                throw new ArgumentOutOfRangeException(nameof(vatId));
            }

            // parameters ok
            this.name = name;
            this.totalPrice = price;
            this.VatId = vatId;
            // Quantity starts at 1. UnitName, UnitPrice, PreLine, PostLine and the reference stay
            // null or 0 until set, and 0 is a UnitPrice the setter itself rejects.
            this.specialRegulation = SpecialRegulationType.NotUsed;
            this.quantity = 1M;
        }

        /// <summary>Gets or sets the name of the item.</summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (!IsValidText(value, minNameLength, maxTextLength))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.name = value;
            }
        }

        /// <summary>Gets or sets the reference to the original document.</summary>
        /// <value>Identification of original document (REG.number).</value>
        public string OriginalDocumentReference
        {
            get
            {
                return this.reference;
            }

            // Null or empty clears the reference. The emptiness test must stay here, because
            // IsValidReferenceNumber returns false for empty input.
            set
            {
                // allow null or empty string
                 if (!string.IsNullOrEmpty(value) && !IsValidReferenceNumber(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.reference = value;
            }
        }

        /// <summary>Gets or sets the second line of item (optional).</summary>
        public string PostLine
        {
            get
            {
                return this.postLine;
            }

            set
            {
                if (!IsValidText(value, noTextAllowedMinimum, maxTextLength))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.postLine = value;
            }
        }

        /// <summary>Gets or sets the optional header line for an item.</summary>
        public string PreLine
        {
            get
            {
                return this.preLine;
            }

            set
            {
                if (!IsValidText(value, noTextAllowedMinimum, maxTextLength))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.preLine = value;
            }
        }

        /// <summary>Gets or sets the final price of the item.</summary>
        public decimal Price
        {
            get
            {
                return this.totalPrice;
            }

            set
            {
                if (value <= 0M || value >= maxPrice)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.totalPrice = value;
            }
        }

        /// <summary>Gets or sets the quantity of item.</summary>
        /// <remarks>Also known as number of measurement units.</remarks>
        public decimal Quantity
        {
            get
            {
                return this.quantity;
            }

            set
            {
                if (value <= 0M || value >= maxQuantity)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.quantity = value;
            }
        }

        /// <summary>Gets or sets the special regulation type for spirit products (e.g. beverage or tobacco).</summary>
        public SpecialRegulationType SpecialRegulation
        {
            get
            {
                return this.specialRegulation;
            }

            set
            {
                // Checked by numeric span, not by defined members: any value from NotUsed to Beer
                // passes, so a member of SpecialRegulationType is accepted only if its value falls
                // inside that span.
                if (value < SpecialRegulationType.NotUsed || value > SpecialRegulationType.Beer)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.specialRegulation = value;
            }
        }

        /// <summary>Gets or sets the name of measurement unit.</summary>
        public string UnitName
        {
            get
            {
                return this.unitName;
            }

            set
            {
                // Up to three characters; null or empty clears the unit.
                if (!IsValidText(value, noTextAllowedMinimum, maxUnitLength))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.unitName = value;
            }
        }

        /// <summary>Gets or sets the unit price of the item (for measurements).</summary>
        public decimal UnitPrice
        {
            get
            {
                return this.unitPrice;
            }

            set
            {
                if (value <= 0M || value > maxPrice)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.unitPrice = value;
            }
        }

        /// <summary>Gets or sets the VAT rate identifier (see <see cref="EFoxFiscalPrinter.SetVatValue(int, decimal)"/>).</summary>
        public int VatId
        {
            get
            {
                return this.vatId;
            }

            set
            {
                if (value <= 0 || value > 8)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.vatId = value;
            }
        }

        /// <summary>Validates the reference number.</summary>
        /// <param name="referenceNumber">The reference number.</param>
        /// <returns>
        ///   <c>true</c> if reference number is in valid format; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidReferenceNumber(string referenceNumber)
        {
            // empty (or null) reference number is allowed (and does not relate to this method)
            if (string.IsNullOrEmpty(referenceNumber))
            {
                // Callers screen out empty input first. The pattern below accepts three
                // whole-string forms. The first is 1 to 9 digits without a leading zero ("7" or
                // "123456789", but not "0123"). The second is "O-" or "V-" followed by 32 hex
                // digits, or by 27 hex digits and "-TEST". The third is five groups of 8 hex
                // digits joined by hyphens.
                return false;
            }

            // even the simplest regex is pretty complex
            return Regex.IsMatch(referenceNumber, @"^(?:(?:[1-9][0-9]{0,8})|(?:[OV]\-(?:[0-9a-fA-F]{32}|[0-9a-fA-F]{27}\-TEST))|(?:(?:[0-9a-fA-F]{8}\-){4}[0-9a-fA-F]{8}))$");
        }

        [SuppressMessage("Minor Code Smell", "S3267:Loops should be simplified with \"LINQ\" expressions", Justification = "Linq is not simplification but almost like encrypted text")]
        private static bool IsValidText(string text, int minLength, int maxLength)
        {
            // minLength is only compared with 0: null or empty passes exactly when it is 0, and
            // any non-empty text satisfies the minimum.
            if (string.IsNullOrEmpty(text))
            {
                return minLength == 0;
            }

            if (text.Length > maxLength)
            {
                return false;
            }

            // Any control character, such as tab, carriage return or line feed, rejects the text.
            // Whitespace-only text still passes.
            foreach (var ch in text)
            {
                if (char.IsControl(ch))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
