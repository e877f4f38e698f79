/*
 * Holds the Animator parameter hash for BranchIndex and, for each family character, the integer
 * branch values that parameter takes for two idle variants.
 */
using UnityEngine;
using Valrarel.Utilities;

namespace Priterix.Home{
    public class HomeCharacterAnimationConstValues {
        /// <summary>
        /// Hashed once when the class is first used, so animators can set the parameter by id
        /// rather than by name each time.
        /// </summary>
        public static int sBranchIndexParameter = Animator.StringToHash("BranchIndex");

        /// <summary>
        /// Every character shares the same numbering, kIdle01 is 0 and kIdle02 is 1, so the nesting
        /// only gives each character its own names.
        /// </summary>
        public static class BranchIndexValues {
            public static class Cousin{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Daughter01{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Father{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Grandma{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Mother{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Son01{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Son02{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }

            public static class Uncle{ 
                public const int kIdle01 = 0,
                                 kIdle02 = 1;
            }
        }
    }
}
