using UnityEngine;
using UnityEngine.UI;
#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 탭 부모
    /// </summary>
    public class ShopTabController : ManagedGameObject
    {
        #region 변수
        /// <summary>
        /// 탭 클릭시 이미지
        /// </summary>
        public Image m_contents;
        #endregion

        #region ManagedGameObject
        /// <summary>
        /// 탭 보여줌
        /// </summary>
        public void ShowTab()
        {
            this.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
            this.m_contents.color = new Color32(255, 255, 255, 255);
        }
        /// <summary>
        /// 탭 숨김
        /// </summary>
        public void HideTab()
        {
            this.gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
            this.m_contents.color = new Color32(255, 255, 255, 0);
        }
        /// <summary>
        /// ObjectPool에서 사용되는 함수
        /// </summary>
        public override void OnInitialize()
        {

        }
        /// <summary>
        /// ObjectPool에 회수되었을때 호출되는 함수
        /// </summary>
        /// <param name="prefab"></param>
        public override void OnRecycled(ManagedGameObject prefab)
        {

        }

        /// <summary>
        /// 비활성화 될 시에 Invoke되는 함수
        /// </summary>
        public override void OnDisabled()
        {

        }
        #endregion
    }
#if IG_SERVER_VERSION
}
#endif
