//errors shown in the error popup
public enum TypePopupError {
	FBConnect,
	GetUser,
	SendUserProfile,
	CompletedLevelInfo,
	SendUserLevelInfo,
	SendBonusCodeError,
	SendBonusCodeNotAllowed,
	SendBonusCodeMalformed,
	ConsumeLifeError,
	ConsumeLifeNoMoreLife,
	Leaderboard,
	LifeInvite,
	LifeInviteReceived
}
