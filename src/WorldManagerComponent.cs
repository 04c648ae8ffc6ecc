/*
 * The world's shared gameplay references for the card UI: the card controller and the level's
 * gameplay controller, set when this component wakes.
 */
using UnityEngine;

public class WorldManagerComponent : MonoBehaviour
{
    public static GameplayControllerCard cardController;
    public static GameplayController gameplayController;

    public GameplayControllerCard cardControllerRef;
    public GameplayController gameplayControllerRef;

    public void Awake()
    {
        cardController = cardControllerRef;
        gameplayController = gameplayControllerRef;
        if (gameplayController != null && gameplayController.cardController == null)
            gameplayController.cardController = cardController;
    }
}
