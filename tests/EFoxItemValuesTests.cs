/*
 * Pins the checks that EFoxItemValues makes in its constructor and setters: which inputs throw,
 * which exception type is raised and, for the constructor, which parameter is named. Each test
 * first builds a valid item, so only the setter under test can throw. Accepted values placed right
 * next to rejected ones show where each bound lies and whether it is inclusive.
 */
using System;
using Xunit;

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>The rules that an item's constructor and setters enforce.</summary>
    public class EFoxItemValuesTests
    {
        /// <summary>The constructor checks the name, price and VAT id before it sets anything.</summary>
        [Fact]
        public void ConstructorChecksEveryArgument()
        {
            // A null name and an empty name raise different exception types.
            Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => new EFoxItemValues(null, 1M, 1)).ParamName);
            Assert.Equal("name", Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues(string.Empty, 1M, 1)).ParamName);
            Assert.Equal("price", Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues("Item", 0M, 1)).ParamName);
            // A price of 1000000 fails while 999999.99 passes, so the price stays below one
            // million.
            Assert.Equal("price", Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues("Item", 1000000M, 1)).ParamName);
            Assert.Equal("vatId", Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues("Item", 1M, 0)).ParamName);
            Assert.Equal("vatId", Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues("Item", 1M, 9)).ParamName);

            // This item takes the highest accepted values, an 80-character name, the top price and
            // VAT id 8, and shows that quantity defaults to 1 and special regulation to NotUsed.
            var item = new EFoxItemValues(new string('a', 80), 999999.99M, 8);
            Assert.Equal(1M, item.Quantity);
            Assert.Equal(SpecialRegulationType.NotUsed, item.SpecialRegulation);
        }

        /// <summary>Texts keep to their lengths and hold no control characters; optional ones may be empty.</summary>
        [Fact]
        public void TextsKeepLengthAndRefuseControlCharacters()
        {
            var item = new EFoxItemValues("Item", 1M, 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => new EFoxItemValues(new string('a', 81), 1M, 1));
            // Both a newline here and a tab in PostLine are refused as control characters.
            Assert.Throws<ArgumentOutOfRangeException>(() => item.Name = "Line\nbreak");
            Assert.Throws<ArgumentNullException>(() => item.Name = null);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.PreLine = new string('a', 81));
            Assert.Throws<ArgumentOutOfRangeException>(() => item.PostLine = "a\tb");
            // "kgs." is refused while "pcs" is accepted below.
            Assert.Throws<ArgumentOutOfRangeException>(() => item.UnitName = "kgs.");

            // A name of only spaces passes, and null or empty clears the optional lines, though a
            // null name throws.
            item.Name = "   ";
            item.PreLine = null;
            item.PostLine = string.Empty;
            item.UnitName = "pcs";
            Assert.Equal("pcs", item.UnitName);
        }

        /// <summary>Price and quantity lie strictly inside their bounds; the unit price may reach the top.</summary>
        [Fact]
        public void AmountsKeepTheirBounds()
        {
            var item = new EFoxItemValues("Item", 1M, 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.Price = 1000000M);
            // Negative prices fail, and with the zero case above this makes the price strictly
            // positive.
            Assert.Throws<ArgumentOutOfRangeException>(() => item.Price = -1M);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.Quantity = 0M);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.Quantity = 1000000M);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.UnitPrice = 0M);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.UnitPrice = 1000000.01M);

            // The unit price may equal one million, unlike the price and quantity, and 1000000.01
            // fails.
            item.UnitPrice = 1000000M;
            item.Quantity = 0.001M;
            Assert.Equal(1000000M, item.UnitPrice);
        }

        /// <summary>The VAT id runs from 1 to 8 and the special regulation spans NotUsed to Beer.</summary>
        [Fact]
        public void VatIdAndSpecialRegulationKeepTheirRanges()
        {
            var item = new EFoxItemValues("Item", 1M, 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.VatId = 9);
            // Values cast from numbers outside the range fail, so the check is on the numeric
            // value.
            Assert.Throws<ArgumentOutOfRangeException>(() => item.SpecialRegulation = (SpecialRegulationType)8);
            Assert.Throws<ArgumentOutOfRangeException>(() => item.SpecialRegulation = (SpecialRegulationType)(-2));

            item.SpecialRegulation = SpecialRegulationType.Beer;
            item.VatId = 8;
            Assert.Equal(SpecialRegulationType.Beer, item.SpecialRegulation);
        }

        /// <summary>A reference is a number, an O- or V- identifier or five hex groups; empty clears it.</summary>
        [Fact]
        public void OriginalDocumentReferenceTakesItsThreeForms()
        {
            var item = new EFoxItemValues("Item", 1M, 1);
            // Accepted forms are a number of one to nine digits with no leading zero, O- followed
            // by 32 lowercase hex digits, V- followed by 27 F digits and -TEST, and five
            // hyphenated groups of eight hex digits.
            foreach (var reference in new[] { "7", "123456789", "O-" + new string('a', 32), "V-" + new string('F', 27) + "-TEST", "0123abcd-0123abcd-0123abcd-0123abcd-0123abcd" })
            {
                item.OriginalDocumentReference = reference;
                Assert.Equal(reference, item.OriginalDocumentReference);
            }

            // A leading zero, ten digits, an unknown prefix, a non-hex letter and only four groups
            // each fail.
            foreach (var reference in new[] { "0123", "1234567890", "X-" + new string('a', 32), "O-" + new string('g', 32), "0123abcd-0123abcd-0123abcd-0123abcd" })
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => item.OriginalDocumentReference = reference);
            }

            // An empty string clears the reference and reads back as empty.
            item.OriginalDocumentReference = string.Empty;
            Assert.Equal(string.Empty, item.OriginalDocumentReference);
        }
    }
}
