using Soomla.Store;

namespace Soomla
{
    /// <summary>
    /// The store's assets: one good for each product ID that SoomlaFoo is given, in that order.
    /// </summary>
    public class SoomlaTest : IStoreAssets
    {
        public static PurchasableVirtualItem[] goods;

        public SoomlaTest(string[] purchaseIDs)
        {
            goods = System.Array.ConvertAll(purchaseIDs, id => new PurchasableVirtualItem(id));
        }

        public PurchasableVirtualItem[] GetGoods()
        {
            return goods;
        }
    }
}
