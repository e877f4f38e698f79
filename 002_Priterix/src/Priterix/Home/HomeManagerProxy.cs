/*
 * Stands in for HomeManager in the save system: while no home is attached it holds the save data
 * itself, and while one is attached it forwards loads to the home and reads saves from it.
 * EnteringHome hands the cached data to the newly attached home.
 */
using UnityEngine;
using Priterix.Save;
using Priterix.GameManager;

namespace Priterix.Home{
    public class HomeManagerProxy : ISaveDataContainer<HomeManagerSaveData>{

        private HomeManager home_;
        private HomeManagerSaveData data_;

        private bool pIsInHome{ get{ return home_ != null; } }

        public void EnteringHome(HomeManager home) {
            home_ = home;
            home_.LoadFromSaveData(data_);
        }

        public void LeavingHome() {
            home_ = null;
        }

        public void SetSaveData(HomeManagerSaveData data) {
            data_ = data;
        }

        public void LoadFromSaveData(HomeManagerSaveData data){
            if(pIsInHome){
                home_.LoadFromSaveData(data);
            }
            data_ = data;
        }

        public HomeManagerSaveData GetSaveData(){
            if(pIsInHome){
                data_ = home_.GetSaveData();
            }
            return data_;
        }
    }
}
