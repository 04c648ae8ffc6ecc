/*
 * Shows one hub actor's portrait with its frame, gift icon and conversation bubble, all driven by
 * a MenuButtonLockable.HubActorData. SetHubActorData stores that data and sets which images show.
 * Update then refreshes the portrait sprite and the tints every frame. An actor the player has not
 * met is drawn as a black silhouette with no bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;



public class MenuActorDisplay : MonoBehaviour
{

    public MenuButtonLockable.HubActorData _actorData;
    
    public Image actorImage;
    public Image giftImage;
    public Image conversationImage;
    public Image frameBG;
    public Image frame;
    public Sprite frameSpriteNormal;
    public Sprite frameSpriteGift;


    //Test
    public ActorData forceDisplayActor;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        if(forceDisplayActor != null)
        {
            SetHubActorData(new MenuButtonLockable.HubActorData() {
                actor = forceDisplayActor, defaultMessageCondition = true
            });
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetHubActorData(MenuButtonLockable.HubActorData newActorData, bool hasMetActor = true)
    {
        
        _actorData = newActorData;
        UpdateActorDisplay(hasMetActor);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetActor(ActorData actor)
    {
        // Fields not set here keep their default values, so the gift icon and gift frame stay off.
        // The bubble can still show when the actor itself is alerting.
        SetHubActorData(new MenuButtonLockable.HubActorData() { actor = actor });
    }

    // Highlights the frame (the gift frame's sprite) or puts the normal one back.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetGlow(bool hasGlow)
    {
        frame.sprite = hasGlow ? frameSpriteGift : frameSpriteNormal;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateActorDisplay(bool hasMetActor = true)
    {
        // The bubble shows when either the data or the actor flags an alert. The unmet branch
        // below turns it off again.
        conversationImage.enabled = _actorData.alerted == true || _actorData.actor.isAlerting == true;
        giftImage.enabled = _actorData.hasGiftAvailable;

        if(hasMetActor == true)
        {
            actorImage.enabled = true;
            actorImage.color = Color.white;
            frameBG.enabled = true;

            if(_actorData.showGiftFrame == true)
            {
                frame.sprite = frameSpriteGift;
            }
            else
            {
                frame.sprite = frameSpriteNormal;
            }
        }
        else
        {
            // The image stays enabled but is tinted black, leaving a silhouette. The frame sprite
            // and frameBG are left as they were.
            actorImage.enabled = true;
            actorImage.color = Color.black;
            
            // No alert bubble for unknown actors
            conversationImage.enabled = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		UpdateActorThumbnail();
	}

    /// <summary>
    /// Called every frame from Update. By default the portrait is the actor's thumbnail sprite.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateActorThumbnail()
    {
        // Find what the current "thumbnail" sprite is on the actor
        Sprite sprite = _actorData.actor.thumbnail.GetSprite();

        // In case this was run before the actor instance was created
        if (_actorData.actor.actorInstance)
        {
            // Find what the current alert bubble is, then using those find the actual moment we are on in the thumbnail
            Transform alertTransform = _actorData.actor.actorInstance.transform.Find("AlertBubble");
            PlatformerAlertBubble alert = alertTransform.GetComponent<PlatformerAlertBubble>();
            // A question bubble's subTypeAndIndex picks an expression sprite. An index past the
            // end keeps the default: with 3 sprites, index 3 fails the check.
            if (alert._bubbleType == PlatformerAlertBubble.AlertBubbleType.Question && alert.subTypeAndIndex < _actorData.actor.thumbnail._sprites.Length)
            {
                ActorData.Thumbnail.ExpressionsSprite emotionSprite = _actorData.actor.thumbnail._sprites[alert.subTypeAndIndex];
                if (emotionSprite.sprite != null)
                {
                    sprite = emotionSprite.sprite;
                }
            }
        }

        // With the gift frame, the tint is (255, 239, 165) out of 255. Otherwise white leaves the
        // sprites untinted.
        frame.color = _actorData.showGiftFrame ? new Color(1f, 239f/255f, 165f/255f, 1f) : Color.white;
        frameBG.color = _actorData.showGiftFrame ? new Color(1f, 239f/255f, 165f/255f, 1f) : Color.white;
        conversationImage.color = _actorData.showGiftFrame ? new Color(1f, 239f/255f, 165f/255f, 1f) : Color.white;

        actorImage.sprite = sprite;

        // This sprite is loaded from Resources by path on every frame, choosing the gift bubble or
        // the empty one.
        giftImage.sprite = Resources.Load<Sprite>("Dialogue/AlertBubble_" + (_actorData.hasGiftAvailable ? "Gift" : "Empty"));
    }

}
