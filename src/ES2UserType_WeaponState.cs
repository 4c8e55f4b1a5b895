/// <summary>
/// Stores WeaponState as level, an Int32, then selected, a Boolean. Read takes them back in that
/// order.
/// </summary>
public class ES2UserType_WeaponState : ES2Type
{
	public ES2UserType_WeaponState () : base (typeof(WeaponState))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		WeaponState data = (WeaponState) obj;


		writer.Write(data.level);
		writer.Write(data.selected);
	}

	public override object Read(ES2Reader reader){
		WeaponState data = new WeaponState();

		data.level = reader.Read<System.Int32>();
		data.selected = reader.Read<System.Boolean>();

		return data;
	}
}
