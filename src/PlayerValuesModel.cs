/// <summary>
/// One player's scores and money as stored under Values/ID; the database keeps the numbers as text.
/// </summary>
public class PlayerValuesModel
{
    #region property
    public string BestScore { get; set; }

    public string BlackHoleScore { get; set; }

    public string BrainMoney { get; set; }

    public string CalculatorScore { get; set; }

    public string MemoryScore { get; set; }

    public string WheelScore { get; set; }
    #endregion
}
