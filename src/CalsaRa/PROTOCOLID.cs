namespace CalsaRa {
	/// <summary>
	/// One id for each protocol of ProtocolADT.cs, held in ProtocolADT._PID.
	/// </summary>
	public enum PROTOCOLID {
		StartCheck,
		MakeID,
		RewardList,
		Reward,
		ScoreRank,
		ComboRank,
		ScoreComboUpdate
	}
}
