using UnityEngine;

/// <summary>
/// Plain data record for one inventory item; Index and ResPath are set by whoever builds the
/// inventory.
/// </summary>
public class Identity
{
        public string Id;
        public string Category;
        public int Index;
        public EUnlockType UnlockType;
        public string ResPath;

}
///<summary>
/// This component will hold the information of identity, and it will be sent to the inventory part.
/// once the user click on the inventory item, it will return this information to the body.
/// This method is mainly to populate the inventory.
///</summary>
public class IdentityTag : MonoBehaviour
{
        public Identity IdentityInfo;
}
