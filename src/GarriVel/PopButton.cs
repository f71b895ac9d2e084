/*
 * Button tied to a PopPage; reading or writing PopPage also sets UI_Parents, so an inspector-set
 * _PopPage is synced on first read.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PopButton : BasicButton
    {
        public PopPage _PopPage;
        public virtual PopPage PopPage
        {
            get
            {
                UI_Parents = _PopPage;
                return _PopPage;
            }
            set
            {
                UI_Parents = value;
                _PopPage = value;
            }
        }
    }
}
