/*
 * Connects a level generator to its observers. The generator reports each finished step through
 * OneStepDone and the built structure through StructureCreated, and each raises an event with this
 * handle as sender when anyone is subscribed. A ready-for-next-step flag, true from construction,
 * is read and written through GetIsReadyForNextStep and SetIsReadyForNextStep to coordinate
 * stepping.
 */
using Valrarel;

namespace Priterix.LevelGeneration
{
	public class LevelTraceHandle : IValrarelClonable, IValrarelClonable<LevelTraceHandle>
	{
        #region Public  -  
		public LevelTraceHandle()
        {
            is_ready_for_next_step_ = true;
        }
        
        public event LevelTraceHandleDelegate OnProxyCreationStep;
        public event TraceMatrixStructureCreatedDelegate OnMatrixStructureCreated;

        public bool GetIsReadyForNextStep()
        {
            return is_ready_for_next_step_;
        }

        public void SetIsReadyForNextStep(bool value)
        {
            is_ready_for_next_step_ = value;
        }

        public void OneStepDone(LevelTraceState state)
        {
            RaiseOnProxyCreationStep(state);
        }

        public void StructureCreated(MatrixStructure matrix_structure)
        {
            RaiseOnMatrixStructureCreated(matrix_structure);
        }


        #region IValrarelClonable  -  
        /// <summary>
        /// Returns a fresh handle: the flag resets to true and no event subscribers are carried
        /// over.
        /// </summary>
        public LevelTraceHandle Clone()
        {
            return new LevelTraceHandle();
        }

        public object ObjectClone()
        {
            return Clone();
        }
        #endregion
        #endregion


        #region Private  -  
        private bool is_ready_for_next_step_;


        /// <summary>
        /// The null check skips raising when there are no subscribers, so reporting steps without
        /// observers is harmless.
        /// </summary>
        private void RaiseOnProxyCreationStep(LevelTraceState state)
        {
            if(OnProxyCreationStep != null)
            {
                OnProxyCreationStep.Invoke(this, state);
            }
        }

        private void RaiseOnMatrixStructureCreated(MatrixStructure matrix_structure)
        {
            if(OnMatrixStructureCreated != null)
            {
                OnMatrixStructureCreated.Invoke(this, matrix_structure);
            }
        }
        #endregion
    }
}
