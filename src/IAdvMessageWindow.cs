using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Events;
using Utage;

//IAdvMessageWindow提供するインターフェース
public interface IAdvMessageWindow
{
    //このクラスを実装しているオブジェクトのGameObjectを取得
    GameObject gameObject { get; }

    //初期化
    void OnInit(AdvMessageWindowManager windowManager);

    //クリアする
    void OnReset();

    //アクティブなウィンドウかどうかを切り替えたとき
    void OnChangeCurrent(bool isCurrent);

    //アクティブの切り替え
    void OnChangeActive(bool isActive);

    /// <summary>
    /// 表示テキスト変更
    /// </summary>
    /// <param name="window">メッセージウィンドウ</param>
    void OnTextChanged(AdvMessageWindow window);
    
    //ボイス切り替え
    void OnChangeVoice(AdvCommandText adv);
}
