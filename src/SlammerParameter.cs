/// <summary>
/// Slammerパラメータ
/// </summary>
[System.Serializable]
public class SlammerParameter
{
    /// <summary>
    /// サイズ
    /// </summary>
    public int SlammerSize = 1;

    /// <summary>
    /// 動きやすさ
    /// </summary>
    public float Angular_Drag = 1f;

    /// <summary>
    /// HP
    /// </summary>
    public int HP = 1;

    /// <summary>
    /// 攻撃力
    /// </summary>
    public int Attack = 1;

    /// <summary>
    /// 回復量
    /// </summary>
    public int Heal = 1;
    /// <summary>
    /// Plain serializable fields; nothing here checks their ranges.
    /// </summary>
    public int AttackAttribute;
    public int TypeId;
    public int HealCount;
    public bool IsBoss;

    public SlammerParameter() { }

    /// <summary>
    /// Arguments map in order onto the fields, attr to AttackAttribute and boss to IsBoss; the
    /// parameterless constructor keeps the defaults, with size, drag, HP, attack and heal at 1 and
    /// the rest zero or false.
    /// </summary>
    public SlammerParameter(int size, float angular_drag, int hp, int attack, int heal, int attr, int typeId, int healCount, bool boss)
    {
        SlammerSize = size;
        Angular_Drag = angular_drag;
        HP = hp;
        Attack = attack;
        Heal = heal;
        AttackAttribute = attr;
        TypeId = typeId;
        HealCount = healCount;
        IsBoss = boss;
    }

}
