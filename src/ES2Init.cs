/*
 * Builds the serializer registry by replacing ES2TypeManager.types with a new dictionary. The
 * dictionary maps each supported type to the ES2Type that reads and writes it: Unity value types,
 * assets and components, the primitive types, System.Enum, and the game's own save classes. Init
 * is static, so it can run without this component. Awake calls it, and Start then destroys the
 * holder object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Awake and Start also run in the editor, so the registry is built there too.
/// </summary>
[ExecuteInEditMode]
public class ES2Init : MonoBehaviour {

	public void Awake(){
		Init ();
	}

	public void Start(){
		// Destroy is not allowed in edit mode, so DestroyImmediate is used when running in the
		// editor.
		if(Application.isEditor)
			DestroyImmediate(gameObject);
		else
			Destroy(gameObject);
	}

	/// <summary>
	/// Calling Init again discards every earlier registration and starts over with exactly this
	/// set.
	/// </summary>
	public static void Init(){

		// Writing through the indexer means a repeated key overwrites the earlier entry instead of
		// throwing.
		ES2TypeManager.types = new Dictionary<Type, ES2Type>();
		ES2TypeManager.types[typeof(UnityEngine.Vector2)] = new ES2_Vector2();
		ES2TypeManager.types[typeof(UnityEngine.Vector3)] = new ES2_Vector3();
		ES2TypeManager.types[typeof(UnityEngine.Vector4)] = new ES2_Vector4();
		ES2TypeManager.types[typeof(UnityEngine.Texture2D)] = new ES2_Texture2D();
		ES2TypeManager.types[typeof(UnityEngine.Quaternion)] = new ES2_Quaternion();
		ES2TypeManager.types[typeof(UnityEngine.Mesh)] = new ES2_Mesh();
		ES2TypeManager.types[typeof(UnityEngine.Color)] = new ES2_Color();
		ES2TypeManager.types[typeof(UnityEngine.Color32)] = new ES2_Color32();
		ES2TypeManager.types[typeof(UnityEngine.Material)] = new ES2_Material();
		ES2TypeManager.types[typeof(UnityEngine.Rect)] = new ES2_Rect();
		ES2TypeManager.types[typeof(UnityEngine.Bounds)] = new ES2_Bounds();
		ES2TypeManager.types[typeof(UnityEngine.Transform)] = new ES2_Transform();
		ES2TypeManager.types[typeof(UnityEngine.BoxCollider)] = new ES2_BoxCollider();
		ES2TypeManager.types[typeof(UnityEngine.CapsuleCollider)] = new ES2_CapsuleCollider();
		ES2TypeManager.types[typeof(UnityEngine.SphereCollider)] = new ES2_SphereCollider();
		ES2TypeManager.types[typeof(UnityEngine.MeshCollider)] = new ES2_MeshCollider();
		ES2TypeManager.types[typeof(bool)] = new ES2_bool();
		ES2TypeManager.types[typeof(byte)] = new ES2_byte();
		ES2TypeManager.types[typeof(char)] = new ES2_char();
		ES2TypeManager.types[typeof(decimal)] = new ES2_decimal();
		ES2TypeManager.types[typeof(double)] = new ES2_double();
		ES2TypeManager.types[typeof(float)] = new ES2_float();
		ES2TypeManager.types[typeof(int)] = new ES2_int();
		ES2TypeManager.types[typeof(long)] = new ES2_long();
		ES2TypeManager.types[typeof(short)] = new ES2_short();
		ES2TypeManager.types[typeof(string)] = new ES2_string();
		ES2TypeManager.types[typeof(uint)] = new ES2_uint();
		ES2TypeManager.types[typeof(ulong)] = new ES2_ulong();
		ES2TypeManager.types[typeof(ushort)] = new ES2_ushort();
		ES2TypeManager.types[typeof(System.Enum)] = new ES2_Enum();
		ES2TypeManager.types[typeof(UnityEngine.Matrix4x4)] = new ES2_Matrix4x4();
		ES2TypeManager.types[typeof(UnityEngine.BoneWeight)] = new ES2_BoneWeight();
		ES2TypeManager.types[typeof(UnityEngine.SkinnedMeshRenderer)] = new ES2_SkinnedMeshRenderer();
		ES2TypeManager.types[typeof(sbyte)] = new ES2_sbyte();
		// These user types map to the ES2UserType classes. Each class writes its fields in a fixed
		// order and reads them back in that same order.
		ES2TypeManager.types[typeof(AdState)] = new ES2UserType_AdState();
		ES2TypeManager.types[typeof(GameSettings)] = new ES2UserType_GameSettings();
		ES2TypeManager.types[typeof(GiftState)] = new ES2UserType_GiftState();
		ES2TypeManager.types[typeof(PlayerState)] = new ES2UserType_PlayerState();
		ES2TypeManager.types[typeof(SkinState)] = new ES2UserType_SkinState();
		ES2TypeManager.types[typeof(WeaponState)] = new ES2UserType_WeaponState();
		ES2TypeManager.types[typeof(UnityEngine.AudioClip)] = new ES2_AudioClip();
		ES2TypeManager.types[typeof(UnityEngine.Sprite)] = new ES2_Sprite();
		ES2TypeManager.types[typeof(SettingsData)] = new ES2UserType_SettingsData();
	}

}
