using System;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Stores information about location of device.
    /// </summary>
    public sealed class EFoxLocationDefinition
    {
        /// <summary>
        /// A null registration number is formatted as an empty field in GetCommandParameters.
        /// </summary>
        private int? _propertyRegistrationNumber;

        /// <summary>
        /// Optional text fields default to "" instead of null, so the command string never contains
        /// a null placeholder.
        /// </summary>
        private string _buildingNumber = "";

        private string _postalCode = "";

        /// <summary>
        /// Null checks come before Validate because Validate reads text.Length and would throw
        /// NullReferenceException.
        /// </summary>
        private EFoxLocationDefinition(string streetName, string municipality)
        {
            if (streetName == null) { throw new ArgumentNullException(nameof(streetName)); }
            if (municipality == null) { throw new ArgumentNullException(nameof(municipality)); }
            if (!Validate(streetName, minimalLength: 2, maximalLength: 100, onlyNumbers: false))
            {
                throw new ArgumentOutOfRangeException(nameof(streetName));
            }

            if (!Validate(municipality, minimalLength: 2, maximalLength: 100, onlyNumbers: false))
            {
                throw new ArgumentOutOfRangeException(nameof(municipality));
            }

            this.StreetName = streetName;
            this.Municipality = municipality;
            this.LocationType = EFoxLocationType.Address;
        }

        /// <summary>
        /// Validation of the description is done by FromOtherDescription; this constructor accepts
        /// it as given.
        /// </summary>
        private EFoxLocationDefinition(string description)
        {
            this.OtherDescription = description;
            this.LocationType = EFoxLocationType.Other;
        }

        /// <summary>
        /// Gets or sets the building number.
        /// </summary>
        /// <value>The building number.</value>
        /// <exception cref="System.InvalidOperationException">
        /// Building number set when location is OTHER. Building number could be only set if type is <see cref="EFoxLocationType.Address"/>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Value must match pattern: 1 to 20 characters.
        /// </exception>
        public string BuildingNumber
        {
            get
            {
                return this._buildingNumber;
            }

            set
            {
                // Null or empty clears the value, and this is allowed for every location type;
                // only a non-empty value is checked against the type.
                if(string.IsNullOrEmpty(value))
                {
                    this._buildingNumber = "";
                     return;
                }

                // The type check comes before the length check, so an Other location reports
                // InvalidOperationException even for an over-long value.
                if(LocationType != EFoxLocationType.Address)
                {
                    throw new InvalidOperationException("Building number can not be set for current location type");
                }

                if (!Validate(value, minimalLength: 1, maximalLength: 20, onlyNumbers: false))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this._buildingNumber = value;
            }
        }

        /// <summary>
        /// Gets the type of location.
        /// </summary>
        public EFoxLocationType LocationType
        {
            get;
        }

        /// <summary>
        /// Gets the cadastral municipality name. 
        /// </summary>
        /// <value>The cadastral municipality name. Can not be <b>null</b>.</value>
        /// <exception cref="System.ArgumentNullException">
        /// Value can not be <b>null</b>.
        /// </exception>
        public string Municipality
        {
            get;
        }

        /// <summary>
        /// Gets or sets the description of the unaddressed buildings, e.g. name of the Ski Center, place of a bicycle rack, a parking space, etc. Optional.
        /// Max.255 characters.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Reference value set when location is ADDRESS. Reference value could be only set if type is <see cref="EFoxLocationType.Other"/>.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Value can not be <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Value must match pattern: 1 to 255 characters.
        /// </exception>
        /// <value>The description.</value>
        public string OtherDescription
        {
            get;
        }

        /// <summary>
        /// Gets or sets the postal code. Optional.
        /// </summary>
        /// <value>The postal code.</value>
        /// <exception cref="System.InvalidOperationException">
        /// Postal code is could be set only for type <see cref="EFoxLocationType.Address"/>
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Value must contain 5 only characters.
        /// </exception>
        public string PostalCode
        {
            get
            {
                return this._postalCode;
            }

            set
            {
                // As with BuildingNumber, clearing is always allowed, and a non-empty value must
                // be exactly five ASCII digits.
                if(string.IsNullOrEmpty(value))
                {
                     this._postalCode = "";
                     return;
                }

                if(LocationType != EFoxLocationType.Address)
                {
                    throw new InvalidOperationException("Postal code can not be set for current location type");
                }

                if (!Validate(value, minimalLength: 5, maximalLength: 5, onlyNumbers: true))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this._postalCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the property registration number. Optional.
        /// </summary>
        /// <value>The property registration number.</value>
        /// <see cref="EFoxLocationType.Address"/>
        public int? PropertyRegistrationNumber
        {
            get
            {
                return this._propertyRegistrationNumber;
            }

            set
            {
                // Clearing is accepted for any location type.
                if (value == null)
                {
                    this._propertyRegistrationNumber = null;
                    return;
                }

                if (LocationType != EFoxLocationType.Address)
                {
                    throw new InvalidOperationException("Property registration number can not be set for current location type");
                }

                // Accepts 1 to 999999999, the largest nine-digit number; zero and negative values
                // are rejected.
                if (value <= 0 || value > 999999999)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this._propertyRegistrationNumber = value;
            }
        }

        /// <summary>
        /// Gets the name of the street. 
        /// </summary>
        /// <value>The name of the street. For <see cref="LocationType"/> == <see cref="EFoxLocationType.Other"/> has meaning <b>null</b>.</value>
        /// <exception cref="System.ArgumentNullException">
        /// Value can not be <b>null</b>.
        /// </exception>
        public string StreetName
        {
            get;
        }

        /// <summary>
        /// Creates the specified location based on address.
        /// </summary>
        /// <param name="streetName">The name of the street. Max. 100 characters. Mandatory.</param>
        /// <param name="municipality">The cadastral municipality name. Max. 100 characters. Mandatory.</param>
        /// <returns>Initialized value.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Values can not be <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Values must match the pattern: 2 to 100 characters.
        /// </exception>
        public static EFoxLocationDefinition FromAddress(string streetName, string municipality)
        {
            return new EFoxLocationDefinition(streetName, municipality);
        }

        /// <summary>
        /// Creates the specified location based on address.
        /// </summary>
        /// <param name="streetName">The name of the street.</param>
        /// <param name="buildingNumber">The building number.</param>
        /// <param name="municipality">The municipality.</param>
        /// <param name="postalCode">The postal code.</param>
        /// <returns>Initialized value.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Values can not be <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Parameter <c>streetName</c> must match the pattern: 2 to 100 characters.
        /// Parameter <c>buildingNumber</c> must match the pattern: 1 to 20 characters.
        /// Parameter <c>municipality</c> must match the pattern: 2 to 100 characters.
        /// Parameter <c>postalCode</c> must match the pattern: Equals to 5 digits
        /// </exception>
        public static EFoxLocationDefinition FromAddress(string streetName, string buildingNumber, string municipality, string postalCode)
        {
            // The constructor validates street and municipality first; its
            // ArgumentOutOfRangeException already names the right parameter, so it is not wrapped.
            var result = new EFoxLocationDefinition(streetName, municipality);
            try
            {
                // The setter's exception names "value", so it is rethrown with the caller's
                // parameter name. An empty building number is accepted and stored as "".
                result.BuildingNumber = buildingNumber;
            }
            catch(ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException(nameof(buildingNumber));
            }

            try
            {
                result.PostalCode = postalCode;
            }
            catch(ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException(nameof(postalCode));
            }

            return result;
        }

        /// <summary>
        /// Creates the specified location based on address.
        /// </summary>
        /// <param name="streetName">The name of the street.</param>
        /// <param name="buildingNumber">The building number.</param>
        /// <param name="propertyRegistrationNumber">The property registration number.</param>
        /// <param name="municipality">The municipality.</param>
        /// <param name="postalCode">The postal code.</param>
        /// <returns>Initialized value.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Values can not be <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Parameter <c>streetName</c> must match the pattern: 2 to 100 characters.
        /// Parameter <c>buildingNumber</c> must match the pattern: 1 to 20 characters.
        /// Parameter <c>municipality</c> must match the pattern: 2 to 100 characters.
        /// Parameter <c>postalCode</c> must match the pattern: Equals to 5 digits
        /// Parameter <c>propertyRegistrationNumber</c> must match the number in range from 1 to 999999999.
        /// </exception>
        public static EFoxLocationDefinition FromAddress(string streetName, string buildingNumber, int propertyRegistrationNumber, string municipality, string postalCode)
        {

            // This constructor always sets Address, so the setters below cannot raise
            // InvalidOperationException.
            var result = new EFoxLocationDefinition(streetName, municipality);
            try
            {
                result.BuildingNumber = buildingNumber;
            }
            catch(ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException(nameof(buildingNumber));
            }
            
            try
            {
                result.PostalCode = postalCode;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException(nameof(postalCode));
            }

            try
            {
                // The int parameter cannot be null, so 0 is rejected here rather than meaning "not
                // set"; callers without a number should use the four-argument overload.
                result.PropertyRegistrationNumber = propertyRegistrationNumber;
            }
            catch(ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException(nameof(propertyRegistrationNumber));
            }
            

            return result;
        }

        /// <summary>
        /// Creates the specified location based on address.
        /// </summary>
        /// <param name="description">The description of the unaddressed buildings, e.g. name of the Ski Center, place of a bicycle rack, a parking space, etc. Optional.
        /// Max.255 characters.</param>
        /// <returns>Initialized value.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Value can not be <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Value must match pattern: 1 to 255 characters.
        /// </exception>
        public static EFoxLocationDefinition FromOtherDescription(string description)
        {
            if(description == null) { throw new ArgumentNullException(nameof(description)); }
            if (!Validate(description, minimalLength: 1, maximalLength: 255, onlyNumbers: false))
            {
                throw new ArgumentOutOfRangeException(nameof(description));
            }

            return new EFoxLocationDefinition(description);
        }

        /// <summary>
        /// Both forms produce six tab-separated fields with a leading type code, 1 for Address and
        /// 2 for Other. For example, Address gives "1\tMain\t5\t\tTown\t12345\t", where the null
        /// registration number is empty and the trailing field is blank.
        /// </summary>
        internal string GetCommandParameters()
        {
            switch (LocationType)
            {
                case EFoxLocationType.Address:
                    // EFoxCulture.Numbers is used so that the integer registration number is never
                    // written with group separators.
                    return string.Format(EFoxCulture.Numbers, "1\t{0}\t{1}\t{2}\t{3}\t{4}\t",
                        StreetName, _buildingNumber, PropertyRegistrationNumber, Municipality, PostalCode);
                case EFoxLocationType.Other:
                    // For Other, the five address fields are left empty and the description goes
                    // in the last field.
                    return "2\t\t\t\t\t\t" + OtherDescription;
                default:
                    throw new InvalidOperationException("Unknown location type!");
            }
        }

        private static bool Validate(string text, int minimalLength, int maximalLength, bool onlyNumbers)
        {
            // Length counts UTF-16 code units, so characters outside the basic plane take two
            // toward the limit.
            if(text.Length < minimalLength || text.Length > maximalLength)
            {
                return false;
            }

            if(onlyNumbers)
            {
                foreach(var c in text)
                {
                    // Only ASCII '0' to '9' are accepted; char.IsDigit would also allow other
                    // scripts' digits.
                    if(c < '0' || c > '9')
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                foreach(var c in text)
                {
                    // Control characters, including tab, are rejected because a tab would shift
                    // the tab-separated fields in the command.
                    if(char.IsControl(c))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
