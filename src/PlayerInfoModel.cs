/// <summary>
/// One player's profile as stored under Players/ID in the database.
/// </summary>
public class PlayerInfoModel
{
    #region property
    public string ID { get; set; }

    public string Email { get; set; }

    public string Name { get; set; }

    public string Surname { get; set; }

    public string ProfilePicture { get; set; }

    public string CreatedDate { get; set; }
    #endregion
}
