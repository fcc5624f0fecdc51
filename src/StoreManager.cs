/// <summary>
/// Turns a purchased product id into its reward: the two energy packs add 20 or 50 energy through
/// EnergyManager, which saves at once, the infinite pack unlocks unlimited energy, and any other id
/// does nothing.
/// </summary>
public class StoreManager
{
    private static StoreManager _instance = new StoreManager();

    private StoreManager()
    {
    }

    public static StoreManager Instance
    {
        get { return _instance; }
    }

    public void AwardPurchase(string productId)
    {
        switch (productId)
        {
            case "StarterEnergyPack":
                EnergyManager.Instance.ForceAdd(20);
                break;
            case "VeteranEnergyPack":
                EnergyManager.Instance.ForceAdd(50);
                break;
            case "InfiniteEnergyPack":
                EnergyManager.Instance.UnlockInfiniteEnergy();
                break;
        }
    }
}
