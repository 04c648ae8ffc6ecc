/*
 * The campaign map screen: campaignIndex is the campaign it shows.
 */
using UnityEngine;

public class CampaignMapUI : MonoBehaviour
{
    public static int campaignIndex;
}
