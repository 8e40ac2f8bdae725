/*
 * When the stored morning-set value is 1, Awake shows the coloured decoration and the usable
 * decoration tool. Any other value shows the gray decoration and the locked tool.
 */
using UnityEngine;

public class JubangViewRootController : Singleton<JubangViewRootController>
{
	public Camera jubangTableCam;

	public Camera jubangCam;

	public GameObject grayDeco;

	public GameObject deco;

	public GameObject decoGigu;

	public GameObject decoGiguLock;

	public void Awake()
	{
		if (LocalDataController.Instance.GetMorningSet() == 1)
		{
			this.deco.SetActive(true);
			this.grayDeco.SetActive(false);
			
			this.decoGigu.SetActive(true);
			this.decoGiguLock.SetActive(false);
		}
		else
		{
			this.deco.SetActive(false);
			this.grayDeco.SetActive(true);
			
			this.decoGigu.SetActive(false);
			this.decoGiguLock.SetActive(true);
		}
	}
}
