/// <summary>
/// One leaderboard row: a player's scores with the profile fields shown beside them.
/// </summary>
public class PlayerScoreAndInfo
{
    #region property
    public string ID { get; set; }

    public string BestScore { get; set; }

    public string Name { get; set; }

    public string Surname { get; set; }

    public string BlackHoleScore { get; set; }

    public string CalculatorScore { get; set; }

    public string MemoryScore { get; set; }

    public string WheelScore { get; set; }

    public string ProfilePicture { get; set; }

    public int Index { get; set; }

    public bool Self { get; set; }
    #endregion
}
