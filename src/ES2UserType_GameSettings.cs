/// <summary>
/// Stores GameSettings as only its gameVolume, written and read back as a single-precision float.
/// </summary>
public class ES2UserType_GameSettings : ES2Type
{
	public ES2UserType_GameSettings () : base (typeof(GameSettings))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		GameSettings data = (GameSettings) obj;

		writer.Write(data.gameVolume);
	}

	public override object Read(ES2Reader reader){
		GameSettings data = new GameSettings();

		data.gameVolume = reader.Read<System.Single>();

		return data;
	}
}
