/*
 * Asset pairing an invite total with a currency reward, listed in DataManager.inviteGifts.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Invite Gift")]
public class InviteGift : ScriptableObject {
    public int inviteTotal;
    public GameCurrency reward;
}
