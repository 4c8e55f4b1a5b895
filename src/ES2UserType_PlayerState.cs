/// <summary>
/// Stores PlayerState as money, highscore and tutorialFinished. Read consumes an Int32, an Int32
/// and a Boolean in that same order, so a new field has to be appended to both methods at the same
/// place.
/// </summary>
public class ES2UserType_PlayerState : ES2Type
{
	public ES2UserType_PlayerState () : base (typeof(PlayerState))
	{
	}

	public override void Write(object obj, ES2Writer writer){
		PlayerState data = (PlayerState) obj;

		writer.Write(data.money);
		writer.Write(data.highscore);
		writer.Write(data.tutorialFinished);
	}

	public override object Read(ES2Reader reader){
		PlayerState data = new PlayerState();

		data.money = reader.Read<System.Int32>();
		data.highscore = reader.Read<System.Int32>();
		data.tutorialFinished = reader.Read<System.Boolean>();

		return data;
	}
}
