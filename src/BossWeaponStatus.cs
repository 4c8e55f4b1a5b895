using UnityEngine;

public class BossWeaponStatus : EnemyStatus
{
    public Transform rootBone;
    private SpriteRenderer[] sprites;
    private SpriteRenderer mainSprite;
    private AssaultRifle assaultRifle;
    private Collider2D col2D;

    public void EnablePart()
    {
        // A part shot off was deactivated by its death, so it is brought back first.
        gameObject.SetActive(true);
        ChangeWeaponState(true);
    }

    void OnDisable()
    {
        ChangeWeaponState(false);
    }
    
    void ChangeWeaponState(bool weaponEnabled)
    {
        // Lookups are made on first use, so this does not depend on this part's Awake having run
        // before the body calls EnablePart.
        if(col2D == null)
        {
            sprites = rootBone.GetComponentsInChildren<SpriteRenderer>();
            mainSprite = GetComponent<SpriteRenderer>();
            col2D = GetComponent<Collider2D>();
            assaultRifle = GetComponent<AssaultRifle>();
        }
        
        // Only the collider, the weapon and the sprites under rootBone are toggled here.
        col2D.enabled = weaponEnabled;
        assaultRifle.enabled = weaponEnabled;

        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = weaponEnabled;
        }
    }
}
