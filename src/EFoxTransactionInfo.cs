namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Encapsulates transaction data.
    /// </summary>
    /// <see cref="EFoxFiscalPrinter.GetTransactionState()"/>
    public sealed class EFoxTransactionInfo
    {
        private EFoxTransactionInfo(EFoxTransactionState state, string identifier)
        {
            this.State = state;
            this.Identifier = identifier;
        }

        /// <summary>
        /// If finalized transaction contains, gets the unique transaction identifier or return null if no transactions available.
        /// </summary>
        /// <value>The unique identifier of transaction. <b>null</b> if no transactions available.</value>
        public string Identifier
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether transaction is started, finalized or no transaction available.
        /// </summary>
        /// <see cref="EFoxTransactionState"/>
        public EFoxTransactionState State
        {
            get;
        }

        /// <summary>
        /// Expects exactly two fields: the identifier, then the numeric state.
        /// </summary>
        internal static bool TryParse(string response, out EFoxTransactionInfo info)
        {
            if (string.IsNullOrEmpty(response))
            {
                info = null;
                return false;
            }

            var values = response.Split('\t');

            // TryParseFromArray is relied on for the bounds check, so values[0] exists whenever
            // this branch runs.
            if (VariantParse.TryParseFromArray(values, 1, out int? transactionState))
            {
                // The state is cast without checking that it is a defined enum member.
                info = new EFoxTransactionInfo((EFoxTransactionState)(int)transactionState, values[0]);
                // An object is still returned when extra fields are present, but the result is
                // then false.
                return values.Length == 2;
            }

            info = null;
            return false;
        }
    }
}
