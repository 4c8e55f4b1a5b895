/// <summary>
/// Stores GiftState as nextGift then giftNumber. Read takes them back in that same order, an Int64
/// followed by an Int32.
/// </summary>
public class ES2UserType_GiftState : ES2Type
{
	public ES2UserType_GiftState () : base (typeof(GiftState))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		GiftState data = (GiftState) obj;

		writer.Write(data.nextGift);
		writer.Write(data.giftNumber);
	}

	public override object Read(ES2Reader reader){
		GiftState data = new GiftState();

		data.nextGift = reader.Read<System.Int64>();
		data.giftNumber = reader.Read<System.Int32>();

		return data;
	}
}
