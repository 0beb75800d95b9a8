/*
 * Pins the checks that EFoxLocationDefinition makes. Its two factories build either an address
 * location or an other-description location. Setters validate address fields, and exceptions
 * rethrown from the factories carry the factory's parameter name. GetCommandParameters writes the
 * tab-separated text that SetLocation sends as the SETLOCATION parameters.
 */
using System;
using Xunit;

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>The rules of a location's factories and setters, and the parameters it sends.</summary>
    public class EFoxLocationDefinitionTests
    {
        /// <summary>The factories check for null, then length.</summary>
        [Fact]
        public void FactoriesCheckTheirTexts()
        {
            // A null street raises a null error, while the one-character "S" is too short.
            Assert.Equal("streetName", Assert.Throws<ArgumentNullException>(() => EFoxLocationDefinition.FromAddress(null, "Town")).ParamName);
            Assert.Equal("streetName", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("S", "Town")).ParamName);
            // A municipality of 101 characters is too long.
            Assert.Equal("municipality", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", new string('a', 101))).ParamName);
            Assert.Equal("description", Assert.Throws<ArgumentNullException>(() => EFoxLocationDefinition.FromOtherDescription(null)).ParamName);
            Assert.Equal("description", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromOtherDescription(new string('a', 256))).ParamName);
            // A tab is refused because it would split the description across the tab-separated
            // fields.
            Assert.Equal("description", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromOtherDescription("a\tb")).ParamName);
        }

        /// <summary>An address field on another location fails on its type before its length, and clearing is always allowed.</summary>
        [Fact]
        public void OtherLocationRefusesAddressFieldsBeforeTheirLength()
        {
            // On an other-description location, any non-empty address field throws
            // InvalidOperationException, even values that would also fail their own checks, so the
            // location type is checked first.
            var location = EFoxLocationDefinition.FromOtherDescription("Ski Center");
            Assert.Throws<InvalidOperationException>(() => location.BuildingNumber = new string('1', 21));
            Assert.Throws<InvalidOperationException>(() => location.PostalCode = "1234a");
            Assert.Throws<InvalidOperationException>(() => location.PropertyRegistrationNumber = 0);

            // Clearing is allowed, and a null building number reads back as an empty string.
            location.BuildingNumber = null;
            location.PostalCode = string.Empty;
            location.PropertyRegistrationNumber = null;
            Assert.Equal(string.Empty, location.BuildingNumber);
        }

        /// <summary>The postal code is five ASCII digits and the registration number runs from 1 to 999999999.</summary>
        [Fact]
        public void AddressSettersCheckDigitsAndRange()
        {
            var location = EFoxLocationDefinition.FromAddress("Main", "Town");
            // The postal code must be exactly five digits. Full-width digits, which .NET still
            // treats as decimal digits, are refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => location.PostalCode = "1234a");
            Assert.Throws<ArgumentOutOfRangeException>(() => location.PostalCode = "123456");
            Assert.Throws<ArgumentOutOfRangeException>(() => location.PostalCode = "１２３４５");
            // The registration number must lie from 1 to 999999999, and a building number longer
            // than 20 characters fails.
            Assert.Throws<ArgumentOutOfRangeException>(() => location.PropertyRegistrationNumber = 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => location.PropertyRegistrationNumber = 1000000000);
            Assert.Throws<ArgumentOutOfRangeException>(() => location.BuildingNumber = new string('1', 21));

            // The postal code is kept as text, so the leading zero survives.
            location.PostalCode = "01001";
            location.PropertyRegistrationNumber = 999999999;
            Assert.Equal("01001", location.PostalCode);
        }

        /// <summary>A setter's exception is rethrown with the factory's parameter name.</summary>
        [Fact]
        public void FactoriesNameTheParameterInRethrownExceptions()
        {
            // The first two calls use the overload without a registration number and the last
            // three use the one with it. Each names the factory argument, not the setter.
            Assert.Equal("buildingNumber", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", new string('1', 21), "Town", "12345")).ParamName);
            Assert.Equal("postalCode", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", "5", "Town", "1234")).ParamName);
            Assert.Equal("buildingNumber", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", new string('1', 21), 1, "Town", "12345")).ParamName);
            Assert.Equal("postalCode", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", "5", 1, "Town", "1234")).ParamName);
            Assert.Equal("propertyRegistrationNumber", Assert.Throws<ArgumentOutOfRangeException>(() => EFoxLocationDefinition.FromAddress("Main", "5", 0, "Town", "12345")).ParamName);
        }

        /// <summary>Both location types give the type code and six fields.</summary>
        [Fact]
        public void CommandParametersOfBothTypes()
        {
            // The fields are, in order, the type code (1 for an address, 2 otherwise), street,
            // building, registration number, municipality, postal code and description, joined by
            // six tabs. Unset fields stay empty, so FromAddress("Main", "Town") gives
            // "1\tMain\t\t\tTown\t\t".
            Assert.Equal("1\tMain\t5\t\tTown\t12345\t", EFoxLocationDefinition.FromAddress("Main", "5", "Town", "12345").GetCommandParameters());
            Assert.Equal("1\tMain\t5\t123456789\tTown\t12345\t", EFoxLocationDefinition.FromAddress("Main", "5", 123456789, "Town", "12345").GetCommandParameters());
            Assert.Equal("1\tMain\t\t\tTown\t\t", EFoxLocationDefinition.FromAddress("Main", "Town").GetCommandParameters());
            Assert.Equal("2\t\t\t\t\t\tSki Center", EFoxLocationDefinition.FromOtherDescription("Ski Center").GetCommandParameters());
        }
    }
}
