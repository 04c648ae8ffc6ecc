// Job "fight with cards": a small level as its scene would hold it (the player with MechController and its parts,
// the starting deck, a damageable target with a collider); the fire input shoots the current card at the target.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class FightWithCardsTests : EngineTest
{
    MechController mech;
    BaseDamageable target;

    void BuildLevel(PlayerCardData card, int cards)
    {
        EngineLoop.Build(() =>
        {
            StartingDeck starting = new GameObject("StartingDeck").AddComponent<StartingDeck>();
            starting.cardDatasToGive = new PlayerCardData[cards];
            for (int i = 0; i < cards; i++) starting.cardDatasToGive[i] = card;
            starting.defaultCardData = card;

            GameObject player = new GameObject("Player");
            mech = player.AddComponent<MechController>();
            mech.drifter = player.AddComponent<FirstPersonDrifter>();
            mech.playerCamera = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
            mech.playerCamera.transform.SetParent(player.transform, false);
            mech.muzzleFlashController = player.AddComponent<MuzzleFlashController>();
            mech.weaponLayerMask = ~0;
            mech.forcefieldLayerMask = 69;

            new GameObject("SfxPool").AddComponent<SfxPoolManager>();

            GameObject enemy = new GameObject("Enemy");
            enemy.transform.position = new Vector3(0, 0, 10);
            enemy.AddComponent<BoxCollider>();
            target = enemy.AddComponent<BaseDamageable>();
            target.maxHealth = 100;
        });
        EngineLoop.Frames(120); // the setup draws the hand and the first card is drawn
    }

    void Shoot()
    {
        InputDriver.Press("<Mouse>/leftButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/leftButton");
        EngineLoop.Frame();
    }

    static PlayerCardData Pistol(int clip)
    {
        PlayerCardData card = Object.Instantiate(Resources.Load<PlayerCardData>("Cards/CARD_PISTOL"));
        card.clipSize = clip;
        return card;
    }

    [Fact]
    public void FiringTheCurrentCardDamagesTheTargetAndUsesAmmo()
    {
        BuildLevel(Pistol(12), 4);
        Assert.Equal(3, mech.deck.GetHandCount());
        Assert.Equal(1, mech.deck.GetDeckCount());

        Shoot();
        Assert.Equal(90, target.currentHealth);
        Assert.Equal(11, mech.deck.GetCardInHand(0).currentAmmo);
    }

    [Fact]
    public void AnEmptyCardIsDiscardedAndTheNextDrawn()
    {
        BuildLevel(Pistol(1), 4);
        PlayerCard first = mech.deck.GetCardInHand(0);
        Shoot();
        Assert.Equal(0, first.currentAmmo);

        Shoot(); // out of ammo: discard and draw
        Assert.Contains(first, mech.deck.discardPile);
        Assert.DoesNotContain(first, mech.deck.currentHand);
        Assert.Equal(3, mech.deck.GetHandCount());
        Assert.Equal(0, mech.deck.GetDeckCount());
        Assert.Equal(90, target.currentHealth);
    }

    // IgnoreAgro marks the dog's home base: the shot passes it by.
    [Fact]
    public void AShotDoesNotDamageATargetThatIgnoresAgro()
    {
        BuildLevel(Pistol(12), 4);
        target.ignoreAgro = true;
        Shoot();
        Assert.Equal(100, target.currentHealth);
        Assert.Equal(11, mech.deck.GetCardInHand(0).currentAmmo);
    }
}
