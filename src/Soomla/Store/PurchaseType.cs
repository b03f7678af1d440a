namespace Soomla.Store {
    /// <summary>
    /// Base class for the payment methods of a purchasable virtual item.
    /// </summary>
    public abstract class PurchaseType {
        /// <summary>
        /// PurchasableVirtualItem associated with this PurchaseType
        /// </summary>
        public PurchasableVirtualItem AssociatedItem;
        //--- Abstract methods ---//

        /// <summary>
        /// Buys this object using this PurchaseType payment method.
        /// </summary>
        /// <param name="payload">A string that will be associated with this
        /// purchase and will then be returned by the 
        /// <c>StoreEvents.onItemPurchased</c> event that will be dispatched upon
        /// success. This same parameter will also be returned by the
        /// <c>StoreEvents.onUnexpectedErrorInStore</c> event if an
        /// unexpected error occurs.
        /// </param>
        public abstract void Buy(string payload);

        /// <summary>
        /// Checks the balance of this VirtualItem instance using this PurchaseType payment method.
        /// </summary>
        /// <returns>true when user can afford to buy this item; false otherwise</returns>
        public abstract bool CanAfford();

        /// <summary>
        /// Gets the price in this PurchaseType's currency
        /// </summary>
        /// <returns>Price in this PurchaseType's currency</returns>
        public abstract string GetPrice();
    }
}
