namespace Soomla.Store
{
    using Soomla;

    /// <summary>
    /// This class defines behavior for virtual currency in your game's economy.
    /// You can think of virtual currency as a convenient way to represent an abstract
    /// value which can be purchased with real money and/or in-game for goods. You can
    /// exchange them for goods and prices, and maintain your user's balance.
    /// </summary>
    public class VirtualCurrency : VirtualItem
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the virtual currency.</param>
        /// <param name="description">Description of the virtual currency.</param>
        /// <param name="itemId">
        /// Id of the virtual currency. Often one would use a reverse URL
        /// scheme, but you should just use whatever strategy fits your needs.
        /// </param>
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }

        /// <summary>
        /// Creates an instance of <code>VirtualCurrency</code> from a <code>JSONObject</code>.
        /// </summary>
        /// <param name="jsonVc">use <code>ToJSONObject()</code></param>
        public VirtualCurrency(JSONObject jsonVc) : base(jsonVc)
        {
        }

        /// <summary>
        /// Converts the current object to its equivalent <code>JSONObject</code> 
        /// representation.
        /// This method does NOT use reflection.
        /// </summary>
        /// <returns>stringified <code>JSONObject</code></returns>
        public override JSONObject toJSONObject()
        {
            // No fields beyond VirtualItem, so the JSON form is entirely the base class's.
            return base.toJSONObject();
        }

        /// <summary>
        /// Gives your user a certain amount of virtual currency.
        /// </summary>
        /// <param name="amount">how much to give</param>
        /// <param name="notify">notify is <code>true</code> if after this action the
        /// server needs to approve this currency transaction.</param>
        /// <returns>the user's balance after the action</returns>
        public override int Give(int amount, bool notify)
        {
            // This class stores no balance. Every balance operation goes through
            // VirtualCurrencyStorage with this item, and the returned value is the balance after
            // the change. The notify flag is passed through unchanged.
            return VirtualCurrencyStorage.Add(this, amount, notify);
        }

        /// <summary>
        /// Takes a certain amount of virtual currency from your user.
        /// </summary>
        /// <param name="amount">how much to take</param>
        /// <param name="notify">notify is <code>true</code> if after this action the
        /// server needs to approve this currency transaction.</param>
        /// <returns>the user's balance after the action</returns>
        public override int Take(int amount, bool notify)
        {
            // Same delegation as Give. The returned balance reflects whatever
            // VirtualCurrencyStorage.Remove applied for this item.
            return VirtualCurrencyStorage.Remove(this, amount, notify);
        }


        /// <summary>
        /// Sets the balance to be a the given amount.
        /// </summary>
        /// <param name="balance">the balance to set</param>
        /// <param name="notify">notify is <code>true</code> if after this action the
        /// server needs to approve this currency transaction.</param>
        /// <returns>the user's balance after the action</returns>
        public override int ResetBalance(int balance, bool notify)
        {
            // Replaces the stored balance outright rather than adding to or subtracting from it.
            // The result is the balance after the set.
            return VirtualCurrencyStorage.SetBalance(this, balance, notify);
        }


        /// <summary>
        /// Gets the balance of this virtual currency within the local storage.
        /// </summary>
        /// <returns>the number of currency associated with the given id</returns>
        public override int GetBalance()
        {
            // Reads from storage on each call, so the value always reflects the latest Give, Take
            // or ResetBalance for this item.
            return VirtualCurrencyStorage.GetBalance(this);
        }
    }
}
