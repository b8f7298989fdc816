/// <summary>
/// Names 45 particle effects with explicit values from 0 to 44 and no gaps, grouped by effect
/// family with level or size variants such as Thunder_LV3A and Meteorite_Lv1_Large.
/// ChronoCircleFast (0) is the default value. Suffix casing varies (LV, Lv), and Enum.Parse is
/// case-sensitive by default, so parsed names must match exactly.
/// </summary>
public enum NLParticleTypes
{
    // Effect&Skill
    ChronoCircleFast = 0,
    BadStatus = 1,

    Heal_LV1 = 2,
    Heal_LV5 = 3,

    Thunder_LV2 = 4,
    Thunder_LV3A = 5,
    Thunder_LV3B = 6,
    Thunder_LV4 = 7,
    Thunder_LV5 = 8,

    Meteorite_Lv1 = 9,
    Meteorite_Lv1_Large = 10,
    Meteorite_Lv2 = 11,
    Meteorite_Lv2_Small = 12,

    AbsoluteZero = 13,
    AbsoluteZero_Grande = 14,

    Vortex_LV1 = 15,
    Vortex_LV2 = 16,
    Vortex_LV3 = 17,

    Crack_LV1 = 18,
    Crack_LV2 = 19,
    Crack_LV3 = 20,

    Slash_LV1 = 21,
    Slash_LV2 = 22,
    Slash_LV3 = 23,

    Skill_Impact = 24,

    Hallucination = 25,

    Explosion_LV2 = 26,
    Explosion_LV3 = 27,
    Explosion_LV4 = 28,

    WindCutter_LV1 = 29,
    WindCutter_LV2 = 30,
    WindCutter_LV3 = 31,

    Paralysis = 32,
    ParalysisRange = 33,
    ParalysisRange2x = 34,

    Flower_LV1 = 35,
    Flower_LV2 = 36,
    Flower_LV3 = 37,

    SilenceCircle = 38,
    SmokeCircle = 39,

    Prismatic_LV1 = 40,
    Prismatic_LV2 = 41,
    Prismatic_LV3 = 42,

    Water_Lv1 = 43,
    Water_Lv2 = 44,
}
