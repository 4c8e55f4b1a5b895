/*
 * Saves a Sprite as texture, rect, normalized pivot, pixels per unit and name. Read hands the
 * first four to Sprite.Create in that order, since C# evaluates the arguments left to right, then
 * sets the name.
 */
using UnityEngine;
using ComponentModel = System.ComponentModel;

/// <summary>
/// Sprite serializer that serializes/deserializes a Sprite.
/// </summary>
[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
public sealed class ES2_Sprite : ES2Type
{
	public ES2_Sprite() : base(typeof(Sprite))
	{
		this.key = 31;
	}

	public override void Write(object data, ES2Writer writer)
	{
		Sprite sprite = (Sprite)data;

		writer.Write(sprite.texture);
		writer.Write(sprite.rect);

		// The pivot comes from the bounds centre. A centre of 0 with extents 0.5 gives 0.5, a
		// centred pivot. A centre of +0.5 gives -1/2+0.5 = 0, the left edge.
		float pivotPositionX = (-sprite.bounds.center.x / (sprite.bounds.extents.x)) / 2.0f + 0.5f;
		float pivotPositionY = (-sprite.bounds.center.y / (sprite.bounds.extents.y)) / 2.0f + 0.5f;
		writer.Write(new Vector2(pivotPositionX, pivotPositionY));
		// Pixels per unit is the texture width over the world width: 100 pixels spanning 1 unit
		// gives 100.
		writer.Write(sprite.textureRect.width / sprite.bounds.size.x);

		writer.Write(sprite.name);
	}

	public override object Read(ES2Reader reader)
	{
		Sprite sprite = Sprite.Create(reader.Read<Texture2D>(), reader.Read<Rect>(), reader.Read<Vector2>(), reader.Read<float>());
		sprite.name = reader.Read<string>();

		return sprite;
	}
}
