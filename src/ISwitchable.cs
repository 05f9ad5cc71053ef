/// <summary>
/// Something a switch turns on or off; switches and platforms with the same Ident move together.
/// </summary>
public interface ISwitchable {
	int Ident { get; }
	bool IsON { get; }
	bool IsOFF { get; }
	bool Toggle();
	bool SwitchON();
	bool SwitchOFF();
}
