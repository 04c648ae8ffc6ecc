/*
 * The player's profile data: tells whether a data integrity check of the save is still pending.
 */
public class ProfileDataManager
{
    public static ProfileDataManager Instance = new ProfileDataManager();

    public bool PendingDataIntegrityCheck;
}
