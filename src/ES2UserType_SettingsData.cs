/// <summary>
/// Stores SettingsData as two floats, sound then music. Swapping the order in only one method would
/// exchange the two volumes on load.
/// </summary>
public class ES2UserType_SettingsData : ES2Type
{
	public ES2UserType_SettingsData () : base (typeof(SettingsData))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		SettingsData data = (SettingsData) obj;
		
		writer.Write(data.sound);
		writer.Write(data.music);
	}

	public override object Read(ES2Reader reader){
		SettingsData data = new SettingsData();
		
		data.sound = reader.Read<System.Single>();
		data.music = reader.Read<System.Single>();

		return data;
	}
}
