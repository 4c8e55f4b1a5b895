/// <summary>
/// Stores SkinState as two booleans, unlocked then selected. Read must keep this order, or the
/// flags come back swapped.
/// </summary>
public class ES2UserType_SkinState : ES2Type
{
	public ES2UserType_SkinState () : base (typeof(SkinState))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		SkinState data = (SkinState) obj;

		writer.Write(data.unlocked);
		writer.Write(data.selected);
	}

	public override object Read(ES2Reader reader){
		SkinState data = new SkinState();

		data.unlocked = reader.Read<System.Boolean>();
		data.selected = reader.Read<System.Boolean>();

		return data;
	}
}
