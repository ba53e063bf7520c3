/*
 * Plain data holder for one friend's first and last name, image and user id.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FriendsList
{
    #region property
    public string Name { get; set; }

    public string LastName { get; set; }

    public string Image { get; set; }

    public string UserID { get; set; }
    #endregion
}
