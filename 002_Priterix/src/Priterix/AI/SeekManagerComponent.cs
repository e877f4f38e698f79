/*
 * Keeps a registry of seekable targets grouped by SeekableType and chooses one for an enemy to
 * pursue. Callers add and remove entries through the static singleton. SelectTarget scans the
 * requested types, filters them with an optional validity delegate and keeps whichever candidate
 * the comparison delegate prefers. Both comparison factories return delegates that answer 1 when
 * the first argument is the better target, -1 when the second is, and 0 on a tie.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.Enemy;

namespace Priterix.AI {
    public class SeekManagerComponent : MonoBehaviour {
        public static SeekManagerComponent sSingleton;

        private Dictionary<SeekableType, List<ISeekable>> seekables_;

        void Awake() {
            // sSingleton refers to the most recently awakened instance.
            sSingleton = this;
            seekables_ = new Dictionary<SeekableType, List<ISeekable>>();
        }

        public void AddSeekable(ISeekable seekable) {
            var seekable_type = seekable.GetSeekableType();
            // A type's list is created with its first seekable. Duplicates are not checked, so a
            // seekable added twice is listed twice.
            if(!seekables_.ContainsKey(seekable_type)) {
                seekables_.Add(seekable_type, new List<ISeekable>());
            }
            seekables_[seekable_type].Add(seekable);
        }

        public void RemoveSeekable(ISeekable seekable) {
            seekables_[seekable.GetSeekableType()].Remove(seekable);
        }

        public void Clear() {
            seekables_.Clear();
        }

        /// <summary>
        /// Squared distance keeps the ordering without a square root. With a at 4 and b at 9 from
        /// the reference, the delegate returns 1 and a wins.
        /// </summary>
        public TargetForSeekComparison MostNearTargetComparison(Transform reference) {
            return (a, b) => {
                var dist_a = (a.GetMoveTransform().position - reference.position).sqrMagnitude;
                var dist_b = (b.GetMoveTransform().position - reference.position).sqrMagnitude;
                if(dist_a < dist_b) {
                    return 1;
                }
                else if(dist_a > dist_b) {
                    return -1;
                }
                return 0;
            };
        }

        /// <summary>
        /// Ranks in four steps: having any aggro entry, then being within pCurrentReachDistance,
        /// then the aggro score when both have one, then plain distance.
        /// </summary>
        public TargetForSeekComparison AgroedMostNearTargetComparison(EnemyBase enemy) {
            return (a, b) => {
                var agro_a = null as Valrarel.Pair<ISeekable, float>;
                var agro_b = null as Valrarel.Pair<ISeekable, float>;
                var agroes = enemy.pEnemySenseComponent.pAgros;
                for(int i = 0; i < agroes.Count; i++) {
                    if(agroes[i].pPair1 == a) {
                        agro_a = agroes[i];
                    }
                    else if(agroes[i].pPair1 == b) {
                        agro_b = agroes[i];
                    }
                }

                if(agro_a != null && agro_b == null) {
                    return 1;
                }
                else if(agro_a == null && agro_b != null) {
                    return -1;
                }
                else {
                    var dist_a = (a.GetMoveTransform().position - enemy.pTransform.position).sqrMagnitude;
                    var dist_b = (b.GetMoveTransform().position - enemy.pTransform.position).sqrMagnitude;
                    var reach = enemy.pCurrentReachDistance;
                    // With reach 25, dist_a 16 and dist_b 36, a wins. A distance exactly equal to
                    // reach matches neither branch and falls through.
                    if(dist_a < reach && dist_b > reach) {
                        return 1;
                    }
                    else if(dist_a > reach && dist_b < reach) {
                        return -1;
                    }
                    else {
                        if(agro_a != null && agro_b != null) {
                            // The score is the seekable's GetAgroModifier times the stored aggro
                            // value. Equal scores fall back to distance.
                            var final_a = agro_a.pPair1.GetAgroModifier() * agro_a.pPair2;
                            var final_b = agro_b.pPair1.GetAgroModifier() * agro_b.pPair2;
                            if(final_a > final_b) {
                                return 1;
                            }
                            else if(final_a < final_b) {
                                return -1;
                            }
                        }

                        if(dist_a < dist_b) {
                            return 1;
                        }
                        else if(dist_a > dist_b) {
                            return -1;
                        }
                        return 0;
                    }
                }
            };
        }

        /// <summary>
        /// Select targets using the validity and comparing them to get the best for seek.
        /// </summary>
        /// <param name="types">Types to search in.</param>
        /// <param name="validity">Validity check for targets. If it's null the check is skipped and all is treated as valid.</param>
        /// <returns>Best suited target for seek.</returns>
        public ISeekable SelectTarget(SeekableType[] types, TargetValidForSeekCheck validity, TargetForSeekComparison comparison) {
            // The first valid candidate is taken. Later ones replace it only when comparison
            // returns exactly 1, so ties keep the earlier one, in the order of types and then
            // registration. The result is null when nothing registered passes validity.
            var target = null as ISeekable;
            for(int i = 0; i < types.Length; i++) {
                if(seekables_.ContainsKey(types[i])) {
                    var l = seekables_[types[i]];
                    for(int j = 0; j < seekables_[types[i]].Count; j++) {
                        if(validity == null || validity(l[j])) {
                            if(target != null) {
                                if(comparison(l[j], target) == 1) {
                                    target = l[j];
                                }
                            }
                            else {
                                target = l[j];
                            }
                        }
                    }
                }
            }
            return target;
        }
    }
}
