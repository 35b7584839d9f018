/*
 * Supplies comparers that order game lists: heroes, units, crests, equipment, tokens, PVP rows,
 * decks, supply slots, missions, attendance entries and mail, each passed to a sort that takes an
 * IComparer. The larger comparers chain keys, moving to the next key only when the current one
 * returns zero; the hero, unit, crest and equipment chains end in a code comparison to break ties.
 * Each comparer receives its sort type and direction in its constructor, and the sort type is
 * matched against the integers in the nested Type struct. The hero and unit comparers also read
 * tutorial state on every comparison, and the hero comparer in manager mode reads item counts from
 * the global data manager, so the resulting order depends on that state when the sort runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sort
{
    public Sort()
    {
    }

    /// <summary>
    /// Integer keys passed as sort_type and matched with Equals. Each comparer checks only some of
    /// these values; any other value skips the type-specific key and falls through to that
    /// comparer's remaining keys.
    /// </summary>
    public struct Type
    {
        public static int Code = 0;
        public static int AttackType = 1;            
        public static int Enchant = 2;
        public static int Level = 3;
        public static int Cost = 4;
        public static int Attack = 5;
        public static int Class = 6;
        public static int Race = 7;
    }

    /// <summary>
    /// Orders heroes. During a tutorial the order is by class alone. Otherwise, in manager mode,
    /// heroes that can currently be enchanted or made come first, then owned heroes, then the
    /// chosen key, then code.
    /// </summary>
    public class Sort_Hero : IComparer<RecvHeroInfo>
    {
        private bool is_sort_down;
        /// <summary>
        /// Holds one of the Sort.Type values. Only Race, AttackType and Enchant add a key here; any
        /// other value goes straight to the code tiebreak.
        /// </summary>
        private int is_sort_type;
        /// <summary>
        /// When true, Compare first ranks heroes by whether their token item stock covers the next
        /// step.
        /// </summary>
        private bool is_manager;

        public Sort_Hero(int sort_type, bool sort_down, bool manager)
        {
            is_sort_type = sort_type;
            is_sort_down = sort_down;
            is_manager = manager;
        }

        public int Compare(RecvHeroInfo a, RecvHeroInfo b)
        {
            int compare = 0;
            // While the tutorial plays, only Compare_Class decides, so ownership, sort type and
            // direction are all ignored and the order stays fixed.
            if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
            {
                //튜토리얼 진행중에는 클래스 인덱스로 고정
                compare = Compare_Class(a, b);
            }
            else
            {
                // ajc and ajb become 1 only when the hero's token item exists, its enchant is
                // below the maximum, and the item count reaches the amount needed. Owned heroes
                // check GetData_TokenAmount and unowned heroes check GetData_MakeTokenAmount.
                if (is_manager)
                {
                    //인벤 신규 재료 연성가능 상위 출력
                    int ajc = 0, ajb = 0;
                    RecvItemInfo aInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(a.GetData_TokenCode());
                    if (aInfo != null && a.GetData_Enchant() < CommonDefine.Hero.MaxEnchantLevel())
                    {
                        if (a.m_Is_Have)
                        {
                            if (aInfo.m_nCount >= a.GetData_TokenAmount())
                            {
                                ajc = 1;
                            }
                        }
                        else
                        {
                            if (aInfo.m_nCount >= a.GetData_MakeTokenAmount())
                            {
                                ajc = 1;
                            }
                        }
                    }

                    RecvItemInfo bInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(b.GetData_TokenCode());
                    if (bInfo != null && b.GetData_Enchant() < CommonDefine.Hero.MaxEnchantLevel())
                    {
                        if (b.m_Is_Have)
                        {
                            if (bInfo.m_nCount >= b.GetData_TokenAmount())
                            {
                                ajb = 1;
                            }
                        }
                        else
                        {
                            if (bInfo.m_nCount >= b.GetData_MakeTokenAmount())
                            {
                                ajb = 1;
                            }
                        }
                    }

                    // The comparison is reversed so that flagged heroes sort first: with ajc = 1
                    // and ajb = 0, 0.CompareTo(1) gives -1 and a goes before b.
                    compare = ajb.CompareTo(ajc);
                }

                //내가 보유한 캐릭이 상위
                if (compare == 0)
                {
                    long nKeyA = a.m_Is_Have ? 1 : 0;
                    // Uses the same reversed comparison, so an owned a against an unowned b gives
                    // 0.CompareTo(1) = -1 and owned heroes come first.
                    compare = ((long)(b.m_Is_Have ? 1 : 0)).CompareTo(nKeyA);
                }

                if (compare == 0)
                {
                    // The AttackType setting sorts by job class through Compare_Class, not by
                    // Compare_AttackType.
                    if (is_sort_type.Equals(Sort.Type.Race))
                    {
                        compare = Compare_Race(a, b);
                    }
                    else if (is_sort_type.Equals(Sort.Type.AttackType))
                    {
                        compare = Compare_Class(a, b);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Enchant))
                    {
                        compare = Compare_Enchant(a, b);
                    }

                    if (compare.Equals(0))
                    {
                        compare = Compare_Code(a, b);
                    }

                    // The flip affects only the sort key and the code tiebreak. The manager flag
                    // and ownership keys are computed earlier and keep their positions whatever
                    // the direction.
                    if (is_sort_down)
                    {
                        compare *= -1;
                    }
                }
            }
            return compare;
        }

        /// <summary>
        /// Higher code first: codes 5 and 3 give -1, so 5 sorts ahead.
        /// </summary>
        public int Compare_Code(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Orders by GetData_Attack, with higher values first.
        /// </summary>
        public int Compare_Attack(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (left.GetData_Attack() > right.GetData_Attack())
            {
                return -1;
            }

            if (left.GetData_Attack() < right.GetData_Attack())
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Maps each attack type to an integer through CommonDefine and puts the higher integer
        /// first.
        /// </summary>
        public int Compare_AttackType(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_AtkType()) > CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_AtkType()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_AtkType()) < CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_AtkType()))
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Enchant(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (left.GetData_Enchant() > right.GetData_Enchant())
            {
                return -1;
            }

            if (left.GetData_Enchant() < right.GetData_Enchant())
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Maps each hero type to a job class integer and puts the higher integer first.
        /// </summary>
        public int Compare_Class(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (CommonDefine.UI.Hero.GetHeroJobClass_Int(left.GetData_Type()) > CommonDefine.UI.Hero.GetHeroJobClass_Int(right.GetData_Type()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetHeroJobClass_Int(left.GetData_Type()) < CommonDefine.UI.Hero.GetHeroJobClass_Int(right.GetData_Type()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Unlike the other helpers, this one is ascending: a race mapped to 1 sorts before a race
        /// mapped to 2.
        /// </summary>
        public int Compare_Race(RecvHeroInfo left, RecvHeroInfo right)
        {
            if (CommonDefine.UI.Hero.GetRacial_ToInt(left.GetData_Race()) < CommonDefine.UI.Hero.GetRacial_ToInt(right.GetData_Race()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetRacial_ToInt(left.GetData_Race()) > CommonDefine.UI.Hero.GetRacial_ToInt(right.GetData_Race()))
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders units. During a tutorial the order is by code alone. Otherwise owned units come
    /// first, then the chosen key, then code, with the direction applied inside the owned and
    /// unowned groups.
    /// </summary>
    public class Sort_Unit : IComparer<RecvUnitInfo>
    {
        private bool is_sort_down;
        private int is_sort_type;

        public Sort_Unit(int sort_type, bool sort_down)
        {
            is_sort_type = sort_type;
            is_sort_down = sort_down;
        }

        public int Compare(RecvUnitInfo a, RecvUnitInfo b)
        {
            int compare = 0;
            // In the tutorial branch compare is still 0, so the code comparison always runs, and
            // the direction flag is not applied.
            if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
            {
                //튜토리얼 진행중에는 코드값으로 고정
                if (compare.Equals(0))
                {
                    compare = Compare_Code(a, b);
                }
            }
            else
            {
                long nKeyA = a.m_Is_Have ? 1 : 0;
                // a is owned (1) and b is not (0), so 0.CompareTo(1) gives -1 and a sorts first.
                compare = ((long)(b.m_Is_Have ? 1 : 0)).CompareTo(nKeyA);

                if (compare == 0)
                {
                    // Race, Level, Cost and AttackType each select a key, and AttackType uses the
                    // job-class comparison. Any other value falls to the code tiebreak.
                    if (is_sort_type.Equals(Sort.Type.Race))
                    {
                        compare = Compare_Race(a, b);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Level))
                    {
                        compare = Compare_Level(a, b);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Cost))
                    {
                        compare = Compare_Cost(a, b);
                    }
                    else if(is_sort_type.Equals(Sort.Type.AttackType))
                    {
                        compare = Compare_Class(a, b);
                    }

                    if (compare.Equals(0))
                    {
                        compare = Compare_Code(a, b);
                    }

                    // Negating here reverses only the key and the code order. The ownership split
                    // above keeps owned units first in both directions.
                    if (is_sort_down)
                    {
                        compare *= -1;
                    }
                }
            }
            return compare;
        }

        /// <summary>
        /// Higher unit code first.
        /// </summary>
        public int Compare_Code(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_AttackType(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_AtkType()) > CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_AtkType()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_AtkType()) < CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_AtkType()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Both levels are converted with Convert.ToInt32 before comparing, and the higher level
        /// comes first.
        /// </summary>
        public int Compare_Level(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (Convert.ToInt32(left.GetData_Level()) > Convert.ToInt32(right.GetData_Level()))
            {
                return -1;
            }

            if (Convert.ToInt32(left.GetData_Level()) < Convert.ToInt32(right.GetData_Level()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Higher cost first.
        /// </summary>
        public int Compare_Cost(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (left.GetData_Cost() > right.GetData_Cost())
            {
                return -1;
            }

            if (left.GetData_Cost() < right.GetData_Cost())
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Attack(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (left.GetData_Atk() > right.GetData_Atk())
            {
                return -1;
            }

            if (left.GetData_Atk() < right.GetData_Atk())
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Class(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (CommonDefine.UI.Hero.GetHeroJobClass_Int(left.GetData_Type()) > CommonDefine.UI.Hero.GetHeroJobClass_Int(right.GetData_Type()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetHeroJobClass_Int(left.GetData_Type()) < CommonDefine.UI.Hero.GetHeroJobClass_Int(right.GetData_Type()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Compares GetData_Level directly, higher first.
        /// </summary>
        public int Compare_Enchant(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (left.GetData_Level() > right.GetData_Level())
            {
                return -1;
            }

            if (left.GetData_Level() < right.GetData_Level())
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Ascending by the race integer, the opposite direction from the other unit helpers.
        /// </summary>
        public int Compare_Race(RecvUnitInfo left, RecvUnitInfo right)
        {
            if (CommonDefine.UI.Hero.GetRacial_ToInt(left.GetData_Race()) < CommonDefine.UI.Hero.GetRacial_ToInt(right.GetData_Race()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetRacial_ToInt(left.GetData_Race()) > CommonDefine.UI.Hero.GetRacial_ToInt(right.GetData_Race()))
            {
                return 1;
            }

            return 0;
        }
    }

    //문장 전용 솔트
    public class Sort_Crest : IComparer<RecvCrestInfo>
    {
        private bool is_sort_down;
        private int is_sort_type;

        public Sort_Crest(int sort_type, bool sort_down)
        {
            is_sort_type = sort_type;
            is_sort_down = sort_down;
        }


        public int Compare(RecvCrestInfo a, RecvCrestInfo b)
        {
            //장착 여부로 정렬
            long nKeyA = a.m_Is_Use ? 1 : 0;
            long nKeyB = b.m_Is_Use ? 1 : 0;
            int compare = 0;

            // a equipped (1) against b unequipped (0) gives 0.CompareTo(1) = -1, so equipped
            // crests lead before the direction is applied.
            compare = nKeyB.CompareTo(nKeyA);

            if (compare == 0)
            {
                if (is_sort_type.Equals(Sort.Type.Attack))
                {
                    compare = Compare_Attack(a, b);
                }
                else if (is_sort_type.Equals(Sort.Type.AttackType))
                {
                    compare = Compare_AttackType(a, b);
                }
                else if (is_sort_type.Equals(Sort.Type.Class))
                {
                    compare = Compare_Class(a, b);
                }
                else if (is_sort_type.Equals(Sort.Type.Enchant))
                {
                    compare = Compare_Enchant(a, b);
                }

                if (compare.Equals(0))
                {
                    compare = Compare_Class(a, b);
                }

                if (compare.Equals(0))
                {
                    compare = Compare_Code(a, b);
                }
            }

            // Unlike the hero and unit comparers, the flip here comes after the equipped key as
            // well, so a descending sort puts unequipped crests first.
            if (is_sort_down)
            {
                compare *= -1;
            }

            return compare;
        }

        /// <summary>
        /// Higher m_nCode first.
        /// </summary>
        public int Compare_Code(RecvCrestInfo left, RecvCrestInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Attack(RecvCrestInfo left, RecvCrestInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_AttackType(RecvCrestInfo left, RecvCrestInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Class(RecvCrestInfo left, RecvCrestInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Enchant(RecvCrestInfo left, RecvCrestInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }
    }

    //장비 전용 솔트
    public class Sort_Equip : IComparer<RecvEquipInfo>
    {
        private bool is_sort_down;
        private int is_sort_type;
        /// <summary>
        /// May be null. Then Compare_UseEquipCode and Compare_SelectHeroCode both return 0, and
        /// only the equipped grouping and the later keys decide.
        /// </summary>
        private RecvHeroInfo heroInfo;

        public Sort_Equip(int sort_type, bool sort_down, RecvHeroInfo targetHero)
        {
            is_sort_type = sort_type;
            is_sort_down = sort_down;

            heroInfo = targetHero;
        }


        public int Compare(RecvEquipInfo a, RecvEquipInfo b)
        {
            //장착 여부로 정렬
            long nKeyA = a.m_nEquipHeroCode > 0 ? -1 : 0;
            long nKeyB = b.m_nEquipHeroCode > 0 ? -1 : 0;
            int compare = 0;

            compare = nKeyB.CompareTo(nKeyA);

            if (compare == 0)
            {
                //클릭 캐릭터 장착 장비 상단 노출
                compare = Compare_UseEquipCode(a, b);

                //슬롯별 상단 노출 장비 코드 체크
                if (compare.Equals(0))
                {
                    // Swapping a and b reverses the result. In the default direction, items worn
                    // by heroInfo come first; when is_sort_down is true they come last.
                    compare = is_sort_down == false ? Compare_SelectHeroCode(a, b) : Compare_SelectHeroCode(b, a);
                }

                //나머지 장비 체크
                if (compare.Equals(0))
                {
                    // Only AttackType, Class, Level and Code select a key here. Race, Enchant and
                    // other values fall through to the code and level tiebreaks.
                    if (is_sort_type.Equals(Sort.Type.AttackType))
                    {
                        compare = is_sort_down == false ? Compare_AttackType(a, b) : Compare_AttackType(b, a);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Class))
                    {
                        compare = is_sort_down == false ? Compare_Class(a, b) : Compare_Class(b, a);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Level))
                    {
                        // Level orders by m_nLevel.
                        compare = is_sort_down == false ? Compare_Enchant(a, b) : Compare_Enchant(b, a);
                    }
                    else if (is_sort_type.Equals(Sort.Type.Code))
                    {
                        compare = is_sort_down == false ? Compare_EquipCode(a, b) : Compare_EquipCode(b, a);
                    }
                }

                if (compare.Equals(0))
                {
                    compare = is_sort_down == false ? Compare_Code(a, b) : Compare_Code(b, a);
                }

                // This final key still leaves 0 for items with equal code and level, and the sort
                // keeps them in whatever order it chooses.
                if (compare.Equals(0))
                {
                    compare = is_sort_down == false ? Compare_Enchant(a, b) : Compare_Enchant(b, a);
                }
            }
            return compare;
        }

        /// <summary>
        /// 슬롯별로 상단에 보여질 장비로 체크
        /// </summary>
        /// <returns></returns>
        public int Compare_SelectHeroCode(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (heroInfo == null)
            {
                return 0;
            }
            else
            {
                if (left.m_nEquipHeroCode.Equals(heroInfo.m_nCode))
                {
                    if (right.m_nEquipHeroCode.Equals(heroInfo.m_nCode))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (right.m_nEquipHeroCode.Equals(heroInfo.m_nCode))
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Checks three boolean keys in turn and puts true first for each: whether the item fits
        /// the hero's enabled weapon, whether it fits the hero's enabled armor, and whether it is
        /// an accessory. The first key that differs decides the result.
        /// </summary>
        public int Compare_UseEquipCode(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (heroInfo == null)
            {
                return 0;
            }

            int compare = -1;
            long nKey = left.GeData_UseHero(heroInfo.GetData_EnableWeapon()) == true ? 1 : 0;
            // With left usable (1) and right not (0), 0.CompareTo(1) gives -1, so left sorts
            // first.
            compare = ((long)(right.GeData_UseHero(heroInfo.GetData_EnableWeapon()) == true ? 1 : 0)).CompareTo(nKey);
            
            if(compare.Equals(0))
            {
                long nKey2 = left.GeData_UseHero(heroInfo.GetData_EnableArmor()) == true ? 1 : 0;
                compare = ((long)(right.GeData_UseHero(heroInfo.GetData_EnableArmor()) == true ? 1 : 0)).CompareTo(nKey2);
            }

            if(compare.Equals(0))
            {
                long nKey2 = left.GetData_Accessory() == true ? 1 : 0;
                compare = ((long)(right.GetData_Accessory() == true ? 1 : 0)).CompareTo(nKey2);
            }

            return compare;
        }

        /// <summary>
        /// Higher m_nEquipID first. This is the Code sort type, while Compare_Code orders by
        /// m_nCode.
        /// </summary>
        public int Compare_EquipCode(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (left.m_nEquipID > right.m_nEquipID)
            {
                return -1;
            }

            if (left.m_nEquipID < right.m_nEquipID)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Higher m_nCode first. This is the second-to-last tiebreak.
        /// </summary>
        public int Compare_Code(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (left.m_nCode > right.m_nCode)
            {
                return -1;
            }

            if (left.m_nCode < right.m_nCode)
            {
                return 1;
            }

            return 0;
        }

        public int Compare_Attack(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (left.GetData_Attack() > right.GetData_Attack())
            {
                return -1;
            }

            if (left.GetData_Attack() < right.GetData_Attack())
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Maps the equip type through the same attack-type conversion used for heroes, with the
        /// higher integer first.
        /// </summary>
        public int Compare_AttackType(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_EquipType()) > CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_EquipType()))
            {
                return -1;
            }

            if (CommonDefine.UI.Hero.GetAttackType_Int(left.GetData_EquipType()) < CommonDefine.UI.Hero.GetAttackType_Int(right.GetData_EquipType()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// The Class sort type for equipment orders by grade, with the higher grade first.
        /// </summary>
        public int Compare_Class(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (left.GetData_Grade() > right.GetData_Grade())
            {
                return -1;
            }

            if (left.GetData_Grade() < right.GetData_Grade())
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Higher m_nLevel first. This is also the final tiebreak in Compare.
        /// </summary>
        public int Compare_Enchant(RecvEquipInfo left, RecvEquipInfo right)
        {
            if (left.m_nLevel > right.m_nLevel)
            {
                return -1;
            }

            if (left.m_nLevel < right.m_nLevel)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Puts the selected hero's token first and then orders the remaining items by code.
    /// </summary>
    public class Sort_Token : IComparer<RecvItemInfo>
    {
        private bool is_sort_down;
        /// <summary>
        /// The item code that gets pinned to the top. A value that matches no item leaves only the
        /// code ordering.
        /// </summary>
        private long m_SelectHeroTokenCode;

        public Sort_Token(bool sort_down, long selectHeroTokenCode)
        {
            is_sort_down = sort_down;
            m_SelectHeroTokenCode = selectHeroTokenCode;
        }

        public int Compare(RecvItemInfo a, RecvItemInfo b)
        {
            long nKeyA = a.m_nCode.Equals(m_SelectHeroTokenCode) == true ? 1 : 0;
            long nKeyB = b.m_nCode.Equals(m_SelectHeroTokenCode) == true ? 1 : 0;
            int compare = 0;

            // The pinned token sorts first in both directions, because is_sort_down is applied
            // only to the code comparison below.
            compare = nKeyB.CompareTo(nKeyA);

            if (compare == 0)
            {
                // When is_sort_down is false the order is descending: codes 7 and 4 give
                // 4.CompareTo(7) = -1, so 7 comes first. When it is true the order is ascending.
                compare = is_sort_down == false ? b.m_nCode.CompareTo(a.m_nCode) : a.m_nCode.CompareTo(b.m_nCode);
            }

            return compare;
        }
    }

    //투기장 랭킹 방식 선택
    public class Sort_Rank : IComparer<PVPRankInfo>
    {
        private bool is_sort_down;

        public Sort_Rank(bool sort_down)
        {
            is_sort_down = sort_down;
        }

        public int Compare(PVPRankInfo a, PVPRankInfo b)
        {
            // With is_sort_down false the comparison is reversed, giving a descending order; with
            // it true the order is ascending.
            return is_sort_down == false ? b.r.CompareTo(a.r) : a.r.CompareTo(b.r);
        }
    }

    //투기장 교대 방식 선택
    public class Sort_Ranking : IComparer<PVPRankingInfo>
    {
        private bool is_sort_down;

        public Sort_Ranking(bool sort_down)
        {
            is_sort_down = sort_down;
        }

        public int Compare(PVPRankingInfo a, PVPRankingInfo b)
        {
            // False gives descending score and true gives ascending score, the same pattern as the
            // other single-key comparers.
            return is_sort_down == false ? b.score.CompareTo(a.score) : a.score.CompareTo(b.score);
        }
    }

    public class Sort_DeckInfo : IComparer<RecvDeckInfo>
    {
        private bool is_sort_down;

        public Sort_DeckInfo(bool sort_down)
        {
            is_sort_down = sort_down;
        }

        /// <summary>
        /// With is_sort_down false the higher m_nDeckID comes first; with it true the order is
        /// ascending.
        /// </summary>
        public int Compare(RecvDeckInfo a, RecvDeckInfo b)
        {
            return is_sort_down == false ? b.m_nDeckID.CompareTo(a.m_nDeckID) : a.m_nDeckID.CompareTo(b.m_nDeckID);
        }
    }

    public class Sort_Supply : IComparer<RecvSupplyInfo>
    {
        private bool is_sort_down;

        public Sort_Supply(bool sort_down)
        {
            is_sort_down = sort_down;
        }

        /// <summary>
        /// Orders by m_SlotID: descending when is_sort_down is false and ascending when it is true.
        /// </summary>
        public int Compare(RecvSupplyInfo a, RecvSupplyInfo b)
        {
            return is_sort_down == false ? b.m_SlotID.CompareTo(a.m_SlotID) : a.m_SlotID.CompareTo(b.m_SlotID);
        }
    }

    /// <summary>
    /// Orders missions by code. When the sort type is 0, two keys come first: the reward flag, then
    /// the completion flag.
    /// </summary>
    public class Sort_Mission : IComparer<RecvMissionInfo>
    {
        private bool is_sort_down;
        private int is_sort_type;

        public Sort_Mission(int sort_type, bool sort_down)
        {
            is_sort_type = sort_type;
            is_sort_down = sort_down;
        }

        public int Compare(RecvMissionInfo a, RecvMissionInfo b)
        {
            int compare = 0;

            // Rewarded missions get -1. For a rewarded a and an unrewarded b, 0.CompareTo(-1) = 1,
            // so rewarded missions sort after unrewarded ones.
            if (is_sort_type.Equals(0))
            {
                //For.TopUI MissionInfoUI Main 일일임무
                long nKeyA = a.m_bReward == true ? -1 : 0;
                compare = ((long)(b.m_bReward == true ? -1 : 0)).CompareTo(nKeyA);
            }

            if (compare == 0)
            {
                if (is_sort_type.Equals(0))
                {
                    //For.Menu MissionInfoUI 일일임무
                    long nKeyC = a.m_bCompelete == true ? 1 : 0;
                    // Completed missions get 1, so 0.CompareTo(1) = -1 puts a completed a ahead of
                    // an incomplete b.
                    compare = ((long)(b.m_bCompelete == true ? 1 : 0)).CompareTo(nKeyC);
                }

                if (compare == 0)
                {
                    // The direction applies only to this code key. The reward and completion keys
                    // keep their order in both directions.
                    compare = is_sort_down == false ? b.m_nCode.CompareTo(a.m_nCode) : a.m_nCode.CompareTo(b.m_nCode);
                }
            }

            return compare;
        }
    }

    public class Sort_Attendance : IComparer<RecvAttendanceInfo>
    {
        public Sort_Attendance()
        {
        }

        /// <summary>
        /// Ascending by m_SortOreder, with no direction setting; equal values compare as 0.
        /// </summary>
        public int Compare(RecvAttendanceInfo a, RecvAttendanceInfo b)
        {
            int compare = 0;

            compare = a.m_SortOreder.CompareTo(b.m_SortOreder);

            return compare;
        }
    }

    public class Sort_Mail : IComparer<RecvMailInfo>
    {
        public Sort_Mail()
        {
        }

        /// <summary>
        /// Ascending by m_Id, so a smaller id comes first; there is no direction setting.
        /// </summary>
        public int Compare(RecvMailInfo a, RecvMailInfo b)
        {
            int compare = 0;

            compare = a.m_Id.CompareTo(b.m_Id);

            return compare;
        }
    }
}
