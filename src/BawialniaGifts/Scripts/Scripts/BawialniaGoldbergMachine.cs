/*
 * Holds references to the machine's parts and resets them all at once. ResetAnim calls each part's
 * own ResetAnim; several parts, such as the ksiega and kuchenka, only rewind when their state
 * shows they moved. Parts call this after a failed or finished run, usually through a two-second
 * Invoke.
 */
using UnityEngine;

public class BawialniaGoldbergMachine : MonoBehaviour {

	public BawialniaKsiega ksiega;	
	public BawialniaKuchenka kuchenka;	
	public BawialniaKatapulta katapulta;	
	public BawialniaLont lont1;	
	public BawialniaLont lont2;	
	public BawialniaPalnik[] palniki;	
	public BawialniaPistolet pistolet;	
	public BawialniaPodest podest;	
	public BawialniaRakieta rakieta;	
	public BawialniaSmiglo smiglo;	
	public BawialniaZapadka zapadka;	
	public BawialniaZapalniczka zapalniczka;	
	
	public CurvePathMover ballstart;
	public CurvePaths start;
	public BawialniaDonica donica;
	public BawialniaSruba sruba;
	public BawialniaPolka polka;
	public BawialniaBalonik balonik;
	
	public void ResetAnim()
	{
		ksiega.ResetAnim();
		kuchenka.ResetAnim();
		lont1.ResetAnim();
		lont2.ResetAnim();
		pistolet.ResetAnim();
		donica.ResetAnim();
		// Exactly four palniki are indexed, so the array needs at least four entries.
		palniki[0].ResetAnim();
		palniki[1].ResetAnim();
		palniki[2].ResetAnim();
		palniki[3].ResetAnim();
		rakieta.ResetAnim();
		zapadka.ResetAnim();
		zapalniczka.ResetAnim();
		katapulta.ResetAnim();
		// Adds start to ballstart's curvePaths, the same way other parts hand a path to a mover.
		ballstart.curvePaths.Add(start);
		polka.ResetAnim();
		balonik.ResetAnim();
		sruba.ResetAnim();
	}
}
