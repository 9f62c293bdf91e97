public enum GameType {
	Arcade,
	Timesmash
}
