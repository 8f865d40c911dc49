/*
 * Declares the UIPanel delegate and an interface that exposes it as the disposePanel event.
 */
namespace  renvofen.micaps3 
{
	public delegate void UIPanel( bool panelDisposed, int fromPanel, string type, object para );
	/// <summary>
	/// 各UIPanel的主窗体向外界通知控制信息的接口
	/// </summary>
	public interface FORM_Interface
	{
		event UIPanel disposePanel;
	}
}
