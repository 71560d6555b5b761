using UnityEngine;

/// <summary>
/// Members take values 0 to 18 in declaration order.
/// </summary>
public enum AdvertisementTypes
{
    OutOfLives,
    NotEnoughCoinsForUpgrade,
    LifeDiscountPack,
    THCStoryPack, 
    THCRunnerPack,
    THCStoryPack50pc,
    THCRunnerPack50pc,
    THCStoryPack25pc,
    THCRunnerPack25pc,
    THCSale,
    THC75pc,
    LowTHCHighCoin,
    BonusTHCPack,
    BigBonusTHC,
    AllUpgradesPack,
    GetModo,
    GetVinnie,
    ChampionsPack,
    COINDOUBLER
}
