/// <summary>
/// Contract for buying a given shop item.
/// </summary>
public interface IPurchase
{
    void Buy(ShopItem shopItem);
}
