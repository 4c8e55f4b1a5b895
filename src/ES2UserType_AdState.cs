/// <summary>
/// Stores an AdState as its single nextGift value, a long read back as Int64.
/// </summary>
public class ES2UserType_AdState : ES2Type
{
	public ES2UserType_AdState () : base (typeof(AdState))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		AdState data = (AdState) obj;

		writer.Write(data.nextGift);
	}

	public override object Read(ES2Reader reader){
		// The constructor sets nextGift to the current time, but that value is overwritten at once
		// by the stored one.
		AdState data = new AdState();

		data.nextGift = reader.Read<System.Int64>();

		return data;
	}
}
