/*
 * Builds a PlayerInfoModel from FacebookManage's static ID, email, first name, last name and photo
 * URL. It then hands the model to DbBaseTransactions.AddUpdatePlayerModel with the player ID as
 * the key. Both static methods build the same record from the same fields.
 */
using UnityEngine;

public class SaveUpdateDatabase
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public static void SavePlayerInfoToDatabase()
    {
        // A new DbBaseTransactions is created on every call.
        DbBaseTransactions dbManager = new DbBaseTransactions();
        PlayerInfoModel player = new PlayerInfoModel()
        {
            ID = FacebookManage.PID,
            Email = FacebookManage.PEmail,
            Name = FacebookManage.PFirstName,
            Surname = FacebookManage.PLastName, 
            ProfilePicture = FacebookManage.photoURL
        };
        dbManager.AddUpdatePlayerModel(player.ID, player);
    }

    public static void SavePlayerFriendsToDatabase()
    {
        DbBaseTransactions dbManager = new DbBaseTransactions();
        PlayerInfoModel player = new PlayerInfoModel()
        {
            ID = FacebookManage.PID,
            Email = FacebookManage.PEmail,
            Name = FacebookManage.PFirstName,
            Surname = FacebookManage.PLastName,
            ProfilePicture = FacebookManage.photoURL
        };
        dbManager.AddUpdatePlayerModel(player.ID, player);
    }
}
