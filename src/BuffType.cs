/// <summary>
/// All values are explicit, so declaration order does not decide the numbers; None is 0.
/// </summary>
public enum BuffType
{
    None = 0,
    Posioned = 1,
    HPRecoveryRate = 2, //HP恢复率变化
    Vertigo = 3, //定身状态
    Pabody = 4, //残血状态
    Invincible = 5, //无敌状态
    Weak = 6, //虚弱状态
    Silence = 7, //沉默状态
    Frozen = 8, //冰冻状态
    HurtDeepen = 9, //易伤状态
    AttackStengthen = 10, //攻击增益
    DefenseStengthen = 11, //防御增益
    AttackSpeedStengthen = 12, //攻速增益
    Bleed = 13, //流血状态
    Burning = 14, //灼烧状态
    HPRecover = 15, //回复生命值
    AttributeAdditionTimes = 16, //一定次数属性加成BUFF
    Sheild = 17,//护盾
    Immune = 18,// 免疫伤害
    Purify = 19,// 净化负面效果
    SkillCDReduce = 20, //技能冷却减少
    SPRecover = 21,  //Sp值回复
    MPRecover = 22,  //Mp值回复
    AttributeAdditionBaseOnBuffs = 23,//按buff层数永久属性加成
    HPBoundary = 24,//治疗上限
    MPBoundary = 25,//以太之力回复上限
    /// <summary>
    /// No member has value 26.
    /// </summary>
    ManaBreak = 27,// 仙术中断
    ManaDrain = 28,// 技力衰减

    /// <summary>
    /// This is declared out of numeric order. The value 99 stands apart, and the ban entries
    /// continue from 29 after ManaDrain's 28.
    /// </summary>
    PassiveAttributeAddition = 99, //技能永久属性加成BUFF

    banMove = 29,//定身,无法移动，反复击飞也无法攻击
    isIgnoreHurt = 30,//无敌
    banSomersault = 31,//无法使用翻滚
    banNormalAttack = 32,//破招
    banNormalSkill = 33,//禁止技能释放
    banHPRecover = 34,//生命恢复无效
    banMPRecover = 35,//法力以及能量恢复无效
    banBeHurt = 36,//病入膏肓，无法受到伤害，随后死亡
    banTrack = 37,//定身
    banKnockBack = 38,//禁止抗浮空
    banKnockUp = 39,//禁止抗击飞
    banKnockDown = 40,//禁止抗击倒
    banInSky = 41,//禁止空中反复受击
    banOnCatch = 42,//禁止受处决
    
}
