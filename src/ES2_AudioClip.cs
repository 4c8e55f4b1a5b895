/*
 * Saves an AudioClip as a property count of 5, then its name, samples, channels and frequency,
 * then its full sample buffer. Read reads the count, then the properties in that fixed order, and
 * creates the clip only at the fifth. A count below 5 returns null, and reading stops after five
 * properties.
 */
using UnityEngine;
using ComponentModel = System.ComponentModel;

/// <summary>
/// AudioClip serializer that serializes/deserializes an AudioClip.
/// </summary>
[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type
{
	public ES2_AudioClip() : base(typeof(AudioClip))
	{
		this.key = 25;
	}

	public override void Write(object data, ES2Writer writer)
	{
		AudioClip audioClip = (AudioClip)data;

		writer.Write((byte)5);

		// Samples are interleaved across channels, so 44100 stereo samples need 88200 floats.
		float[] buffer = new float[audioClip.samples * audioClip.channels];
		
		audioClip.GetData(buffer, 0);
		
		writer.Write(audioClip.name);
		writer.Write(audioClip.samples);
		writer.Write(audioClip.channels);
		writer.Write(audioClip.frequency);
		writer.Write(buffer);
	}

	public override object Read(ES2Reader reader)
	{
		AudioClip audioClip = null;
		string name = string.Empty;
		int samples = 0;
		int channels = 0;
		int frequency = 0;
		
		int properties = reader.Read_byte();
		for(int i = 0; i < properties; i++)
		{
			switch(i)
			{
			case 0: name = reader.Read_string(); break;
			case 1: samples = reader.Read_int(); break;
			case 2: channels = reader.Read_int(); break;
			case 3: frequency = reader.Read_int(); break;
			case 4:
				// The clip is created unstreamed, so its data is filled directly by SetData.
				audioClip = AudioClip.Create(name,samples,channels, frequency,false);
				audioClip.SetData(reader.ReadArray<float>(new ES2_float()),0);
				break;
			default: 
				return audioClip;
			}
		}
		return audioClip;
	}
}
