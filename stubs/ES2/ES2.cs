// A small working replacement for the Easy Save 2 plug-in, written from the game's calls: only the
// members the game uses, with its own simple binary file format (one file per name):
//   int32 magic "ES2R" | string tag ("PlayerState", or "Dictionary<WeaponType,WeaponState>") |
//   the value written by its registered ES2Type (a dictionary: int32 count, then key, value pairs).
// Numbers are little-endian (BinaryWriter); strings are length-prefixed UTF-8.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2
{
    const int Magic = 0x52325345; // "ES2R"

    public static void Save<T>(T value, string name)
    {
        Write(name, Tag(typeof(T)), w => w.Write<T>(value));
    }

    public static void Save<K, V>(Dictionary<K, V> value, string name)
    {
        Write(name, Tag(typeof(K), typeof(V)), w =>
        {
            w.Write(value.Count);
            foreach (KeyValuePair<K, V> kv in value)
            {
                w.Write<K>(kv.Key);
                w.Write<V>(kv.Value);
            }
        });
    }

    public static T Load<T>(string name)
    {
        return Read(name, Tag(typeof(T)), r => r.Read<T>());
    }

    public static Dictionary<K, V> LoadDictionary<K, V>(string name)
    {
        return Read(name, Tag(typeof(K), typeof(V)), r =>
        {
            int n = r.Read_int();
            Dictionary<K, V> d = new Dictionary<K, V>(n);
            for (int i = 0; i < n; i++)
            {
                K k = r.Read<K>();
                d[k] = r.Read<V>();
            }
            return d;
        });
    }

    public static bool Exists(string name)
    {
        return File.Exists(FilePath(name));
    }

    /// <summary>
    /// The name becomes a plain file name under persistentDataPath, so each save replaces the whole
    /// file. Easy Save 2 also reads a ?tag= part of the name and keeps several tagged values in one
    /// file, but this stub does not.
    /// </summary>
    static string FilePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    static string Tag(Type t)
    {
        return t.Name;
    }

    static string Tag(Type k, Type v)
    {
        return "Dictionary<" + k.Name + "," + v.Name + ">";
    }

    // Serializes to memory first, so a failing serializer leaves the old file intact.
    static void Write(string name, string tag, Action<ES2Writer> body)
    {
        MemoryStream ms = new MemoryStream();
        ES2Writer w = new ES2Writer(new BinaryWriter(ms));
        w.writer.Write(Magic);
        w.writer.Write(tag);
        body(w);
        w.writer.Flush();
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(FilePath(name), ms.ToArray());
    }

    static T Read<T>(string name, string tag, Func<ES2Reader, T> body)
    {
        using (BinaryReader r = new BinaryReader(File.OpenRead(FilePath(name))))
        {
            if (r.ReadInt32() != Magic)
                throw new InvalidDataException("ES2: '" + name + "' is not an ES2 save file");
            string t = r.ReadString();
            if (t != tag)
                throw new InvalidDataException("ES2: '" + name + "' holds " + t + ", not " + tag);
            return body(new ES2Reader(r));
        }
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types;

    // The exact type's serializer; an enum falls back to the System.Enum entry.
    public static ES2Type Get(Type t)
    {
        if (types == null)
            throw new InvalidOperationException("ES2: no types registered; call ES2Init.Init() first");
        ES2Type s;
        if (types.TryGetValue(t, out s) || (t.IsEnum && types.TryGetValue(typeof(Enum), out s)))
            return s;
        throw new NotSupportedException("ES2: no ES2Type registered for " + t.FullName);
    }
}

public abstract class ES2Type
{
    public Type type;
    public byte key;

    public ES2Type(Type type)
    {
        this.type = type;
    }

    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
}

public class ES2Writer
{
    public readonly BinaryWriter writer;

    public ES2Writer(BinaryWriter writer)
    {
        this.writer = writer;
    }

    public void Write(byte v) => writer.Write(v);
    public void Write(int v) => writer.Write(v);
    public void Write(long v) => writer.Write(v);
    public void Write(bool v) => writer.Write(v);
    public void Write(float v) => writer.Write(v);
    public void Write(string v) => writer.Write(v ?? "");
    public void Write(Vector2 v) { writer.Write(v.x); writer.Write(v.y); }
    public void Write(Rect v) { writer.Write(v.x); writer.Write(v.y); writer.Write(v.width); writer.Write(v.height); }

    public void Write(float[] v)
    {
        writer.Write(v.Length);
        foreach (float f in v)
            writer.Write(f);
    }

    // Width, height, pixel count, then r, g, b, a per pixel.
    public void Write(Texture2D tex)
    {
        Color32[] px = tex.GetPixels32();
        writer.Write(tex.width);
        writer.Write(tex.height);
        writer.Write(px.Length);
        foreach (Color32 c in px)
        {
            writer.Write(c.r); writer.Write(c.g); writer.Write(c.b); writer.Write(c.a);
        }
    }

    // Any other value goes through its registered ES2Type.
    public void Write<T>(T value) => ES2TypeManager.Get(typeof(T)).Write(value, this);
}

public class ES2Reader
{
    public readonly BinaryReader reader;

    public ES2Reader(BinaryReader reader)
    {
        this.reader = reader;
    }

    // Through the registered ES2Type; ES2_Enum gives an int, turned into the requested enum here.
    public T Read<T>()
    {
        object o = ES2TypeManager.Get(typeof(T)).Read(this);
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), o) : (T)o;
    }

    public byte Read_byte() => reader.ReadByte();
    public int Read_int() => reader.ReadInt32();
    public string Read_string() => reader.ReadString();
    internal Vector2 Read_Vector2() => new Vector2(reader.ReadSingle(), reader.ReadSingle());
    internal Rect Read_Rect() => new Rect(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());

    internal Texture2D Read_Texture2D()
    {
        Texture2D tex = new Texture2D(Read_int(), Read_int());
        Color32[] px = new Color32[Read_int()];
        for (int i = 0; i < px.Length; i++)
            px[i] = new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
        tex.SetPixels32(px);
        tex.Apply();
        return tex;
    }

    // Length-prefixed; each element read by the given type.
    public T[] ReadArray<T>(ES2Type type)
    {
        T[] a = new T[Read_int()];
        for (int i = 0; i < a.Length; i++)
            a[i] = (T)type.Read(this);
        return a;
    }
}

// Built-in serializer from a write and a read function.
public abstract class ES2Basic<T> : ES2Type
{
    readonly Action<ES2Writer, T> write;
    readonly Func<ES2Reader, T> read;

    protected ES2Basic(Action<ES2Writer, T> write, Func<ES2Reader, T> read) : base(typeof(T))
    {
        this.write = write;
        this.read = read;
    }

    public override void Write(object data, ES2Writer writer) => write(writer, (T)data);
    public override object Read(ES2Reader reader) => read(reader);
}

// Built-in for a type no save of the game reaches: registered, but not serializable.
public abstract class ES2Unsupported<T> : ES2Type
{
    protected ES2Unsupported() : base(typeof(T))
    {
    }

    /// <summary>
    /// Easy Save 2 saves and loads types such as Vector3, Quaternion, Color and double, but in this
    /// stub every type built on ES2Unsupported throws on both save and load.
    /// </summary>
    public override void Write(object data, ES2Writer writer) => throw new NotSupportedException("ES2: cannot save " + type.Name);
    public override object Read(ES2Reader reader) => throw new NotSupportedException("ES2: cannot load " + type.Name);
}

public class ES2_bool : ES2Basic<bool> { public ES2_bool() : base((w, v) => w.Write(v), r => r.reader.ReadBoolean()) { } }
public class ES2_byte : ES2Basic<byte> { public ES2_byte() : base((w, v) => w.Write(v), r => r.Read_byte()) { } }
public class ES2_int : ES2Basic<int> { public ES2_int() : base((w, v) => w.Write(v), r => r.Read_int()) { } }
public class ES2_long : ES2Basic<long> { public ES2_long() : base((w, v) => w.Write(v), r => r.reader.ReadInt64()) { } }
public class ES2_float : ES2Basic<float> { public ES2_float() : base((w, v) => w.Write(v), r => r.reader.ReadSingle()) { } }
public class ES2_string : ES2Basic<string> { public ES2_string() : base((w, v) => w.Write(v), r => r.Read_string()) { } }
public class ES2_Vector2 : ES2Basic<Vector2> { public ES2_Vector2() : base((w, v) => w.Write(v), r => r.Read_Vector2()) { } }
public class ES2_Rect : ES2Basic<Rect> { public ES2_Rect() : base((w, v) => w.Write(v), r => r.Read_Rect()) { } }
public class ES2_Texture2D : ES2Basic<Texture2D> { public ES2_Texture2D() : base((w, v) => w.Write(v), r => r.Read_Texture2D()) { } }

// Any enum: its underlying value as an int; ES2Reader.Read<T> converts it back to T.
public class ES2_Enum : ES2Type
{
    public ES2_Enum() : base(typeof(Enum))
    {
    }

    public override void Write(object data, ES2Writer writer) => writer.Write(Convert.ToInt32(data));
    public override object Read(ES2Reader reader) => reader.Read_int();
}

public class ES2_Vector3 : ES2Unsupported<Vector3> { }
public class ES2_Vector4 : ES2Unsupported<Vector4> { }
public class ES2_Quaternion : ES2Unsupported<Quaternion> { }
public class ES2_Mesh : ES2Unsupported<Mesh> { }
public class ES2_Color : ES2Unsupported<Color> { }
public class ES2_Color32 : ES2Unsupported<Color32> { }
public class ES2_Material : ES2Unsupported<Material> { }
public class ES2_Bounds : ES2Unsupported<Bounds> { }
public class ES2_Transform : ES2Unsupported<Transform> { }
public class ES2_BoxCollider : ES2Unsupported<BoxCollider> { }
public class ES2_CapsuleCollider : ES2Unsupported<CapsuleCollider> { }
public class ES2_SphereCollider : ES2Unsupported<SphereCollider> { }
public class ES2_MeshCollider : ES2Unsupported<MeshCollider> { }
public class ES2_Matrix4x4 : ES2Unsupported<Matrix4x4> { }
public class ES2_BoneWeight : ES2Unsupported<BoneWeight> { }
public class ES2_SkinnedMeshRenderer : ES2Unsupported<SkinnedMeshRenderer> { }
public class ES2_char : ES2Unsupported<char> { }
public class ES2_decimal : ES2Unsupported<decimal> { }
public class ES2_double : ES2Unsupported<double> { }
public class ES2_short : ES2Unsupported<short> { }
public class ES2_uint : ES2Unsupported<uint> { }
public class ES2_ulong : ES2Unsupported<ulong> { }
public class ES2_ushort : ES2Unsupported<ushort> { }
public class ES2_sbyte : ES2Unsupported<sbyte> { }
