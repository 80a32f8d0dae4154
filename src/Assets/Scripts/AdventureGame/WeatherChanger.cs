/*
 * Drives the island's weather: five weather layers cross-fade by animation, while light
 * intensities, a violet light and the ambient tint of shared materials are eased toward
 * per-weather targets. OnBeforeEnter must run first, since it caches base light intensities, the
 * ambient base colour and the material list that Update later scales. ChangeWeatherTo and
 * SetWeatherNow pick the weather, then call the per-weather enable and disable handlers, which
 * toggle rain, flies, flares and thunder and restart the interpolators. Update advances those
 * interpolators each frame and, only in stormy weather, fires random thunderbolts with a decaying
 * light and ambient pulsation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeatherChanger : MonoBehaviour
{
	/// <summary>
	/// Collects every distinct shared material from the source renderers into mats; the Contains
	/// check keeps a material that appears on several renderers from being tinted more than once.
	/// </summary>
	private void GetMaterialsFromSources()
	{
		for (int i = 0; i < this.materialSources.Length; i++)
		{
			for (int j = 0; j < this.materialSources[i].sharedMaterials.Length; j++)
			{
				if (!this.mats.Contains(this.materialSources[i].sharedMaterials[j]))
				{
					this.mats.Add(this.materialSources[i].sharedMaterials[j]);
				}
			}
		}
	}

	/// <summary>
	/// Changes shared materials, so every renderer using them is affected; each material keeps its
	/// own alpha and only the RGB comes from color, and materials without a _Color property are
	/// left alone.
	/// </summary>
	private void SetAmbientColor(Color color)
	{
		foreach (Material material in this.mats)
		{
			if (material.HasProperty("_Color"))
			{
				color.a = material.color.a;
				material.SetColor("_Color", color);
			}
		}
	}

	public int GetPogodaTypeCount()
	{
		return 5;
	}

	public WyspaPogoda GetPogodaType()
	{
		return this.pogodaType;
	}

	/// <summary>
	/// Resets visuals for entry: thunderbolt timings, layer animation speeds, base colours and
	/// light intensities, then snaps straight to the current weather.
	/// </summary>
	public void OnBeforeEnter()
	{
		// The second Init argument is divided by four, e.g. 2 / 4 = 0.5 for the first thunderbolt.
		float num = 4f;
		this.Thunderbolts[0].Init(3.5f, 2f / num);
		this.Thunderbolts[1].Init(3f, 1.8f / num);
		this.Thunderbolts[2].Init(1.5f, 0.7f / num);
		this.Thunderbolts[3].Init(1.8f, 0.8f / num);
		for (int i = 0; i < this.pogoda.Length; i++)
		{
			// With changeLength 5 the speed is 0.2, so a one-second show or hide clip stretches to
			// five seconds.
			this.pogoda[i].animation["pogoda_show"].speed = 1f / this.changeLength;
			this.pogoda[i].animation["pogoda_hide"].speed = 1f / this.changeLength;
			Animation component = this.pogoda[i].GetComponent<Animation>();
			// Sampling at time 0 puts every layer in its hidden starting pose before the current
			// one is shown.
			component.gameObject.SampleAnimation(component["pogoda_show"].clip, 0f);
		}
		this.AmbientMaterial.color = new Color(1f, 1f, 1f, 1f);
		this.AmbientColor = this.AmbientMaterial.color;
		this.GetMaterialsFromSources();
		// Base intensities must be captured before any interpolator runs, because Update
		// multiplies them by the interpolated factor rather than overwriting them with absolute
		// values.
		this.LightsIntensity = new float[this.Lights.Length];
		for (int j = 0; j < this.Lights.Length; j++)
		{
			this.LightsIntensity[j] = this.Lights[j].intensity;
		}
		this.SetWeatherNow(this.pogodaType);
		Animation component2 = this.Altar.GetComponent<Animation>();
		this.Altar.SampleAnimation(component2.GetClip("Kamienie_rozbicie"), 0f);
	}

	/// <summary>
	/// The sign of NewDirection sets the playback direction; if the clip is already playing, only
	/// its speed changes, so it reverses in place instead of restarting.
	/// </summary>
	private void OnAltarAnimDirectionChanged(float NewDirection)
	{
		Animation component = this.Altar.GetComponent<Animation>();
		component["Kamienie_rozbicie"].speed = NewDirection;
		if (!component.IsPlaying("Kamienie_rozbicie"))
		{
			component.Play("Kamienie_rozbicie");
		}
	}

	/// <summary>
	/// Without force, choosing the weather already active does nothing; with force, the previous
	/// weather's disable handler is skipped.
	/// </summary>
	private void ChangeWeatherTo(WyspaPogoda type, bool force = false)
	{
		if (this.pogodaType != type || force)
		{
			// The outgoing layer gets a -400 render-queue offset and the incoming one -350, so the
			// two layers sort in a fixed order while they cross-fade.
			this.pogoda[(int)this.pogodaType].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-400);
			this.pogoda[(int)this.pogodaType].animation.Play("pogoda_hide");
			this.pogoda[(int)type].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-350);
			this.pogoda[(int)type].animation.Play("pogoda_show");
			this.PreviousPogodaType = this.pogodaType;
			this.pogodaType = type;
			AdventureManager.Instance.SetVariable("Pogoda", (int)type);
			// The new weather is enabled before the old one is disabled, because the rain-related
			// disable handlers read pogodaType (already the new weather) and keep rain running
			// when switching between rain and storm.
			this.OnEnabledWeather(false);
			if (!force)
			{
				this.OnDisabledWeather();
			}
		}
	}

	/// <summary>
	/// Dispatches on the current pogodaType field; instant only matters for the Promien handler,
	/// where it suppresses the flare burst.
	/// </summary>
	private void OnEnabledWeather(bool instant = false)
	{
		if (this.pogodaType == WyspaPogoda.Deszczowa)
		{
			this.OnDeszczowaWeatherEnabled();
		}
		else if (this.pogodaType == WyspaPogoda.Burzowa)
		{
			this.OnBurzowaWeatherEnabled();
		}
		else if (this.pogodaType == WyspaPogoda.Promien)
		{
			this.OnPromienWeatherEnabled(instant);
		}
		else if (this.pogodaType == WyspaPogoda.Pochmurna)
		{
			this.OnPochmurnaWeatherEnabled();
		}
		else if (this.pogodaType == WyspaPogoda.Sloneczna)
		{
			this.OnSlonecznaWeatherEnabled();
		}
	}

	/// <summary>
	/// Dispatches on PreviousPogodaType, so ChangeWeatherTo must update that field before calling
	/// this.
	/// </summary>
	private void OnDisabledWeather()
	{
		if (this.PreviousPogodaType == WyspaPogoda.Deszczowa)
		{
			this.OnDeszczowaWeatherDisabled();
		}
		else if (this.PreviousPogodaType == WyspaPogoda.Burzowa)
		{
			this.OnBurzowaWeatherDisabled();
		}
		else if (this.PreviousPogodaType == WyspaPogoda.Promien)
		{
			this.OnPromienWeatherDisabled();
		}
		else if (this.PreviousPogodaType == WyspaPogoda.Pochmurna)
		{
			this.OnPochmurnaWeatherDisabled();
		}
		else if (this.PreviousPogodaType == WyspaPogoda.Sloneczna)
		{
			this.OnSlonecznaWeatherDisabled();
		}
	}

	/// <summary>
	/// Applies weather with no cross-fade: lightning renderers show only for Burzowa and the show
	/// clip is sampled at time 1. The handlers read the fields, so callers pass the current
	/// pogodaType, as OnBeforeEnter does.
	/// </summary>
	private void SetWeatherNow(WyspaPogoda type)
	{
		for (int i = 0; i < this.piorun.Length; i++)
		{
			this.piorun[i].renderer.enabled = (type == WyspaPogoda.Burzowa);
		}
		Animation component = this.pogoda[(int)type].GetComponent<Animation>();
		component.gameObject.SampleAnimation(component["pogoda_show"].clip, 1f);
		this.OnDisabledWeather();
		this.OnEnabledWeather(true);
		this.pogodaType = type;
	}

	/// <summary>
	/// Rain and storm use separate emitters; with Enabled true in any other weather neither emitter
	/// is changed.
	/// </summary>
	private void SwitchRain(bool Enabled)
	{
		if (!Enabled)
		{
			this.RainParticleEmitterDeszczowa.emit = false;
			this.RainParticleEmitterBurzowa.emit = false;
		}
		else if (this.pogodaType == WyspaPogoda.Burzowa)
		{
			this.RainParticleEmitterDeszczowa.emit = false;
			this.RainParticleEmitterBurzowa.emit = true;
		}
		else if (this.pogodaType == WyspaPogoda.Deszczowa)
		{
			this.RainParticleEmitterDeszczowa.emit = true;
			this.RainParticleEmitterBurzowa.emit = false;
		}
	}

	/// <summary>
	/// Each transition starts from the previous target rather than the current value, so a change
	/// made mid-fade jumps to the last target first; both tables are indexed by the weather's int
	/// value.
	/// </summary>
	private void StartLightIntensitiesInterpolator(WyspaPogoda pogoda)
	{
		this.LightIntensitiesInterpolator.StartValue = this.LightIntensitiesInterpolator.EndValue;
		this.LightIntensitiesInterpolator.EndValue = this.WeatherLightIntensities[(int)pogoda];
		this.LightIntensitiesInterpolator.Restart();
		this.ViolettLightIntensityInterpolator.StartValue = this.ViolettLightIntensityInterpolator.EndValue;
		this.ViolettLightIntensityInterpolator.EndValue = this.ViolettLightIntensities[(int)pogoda];
		this.ViolettLightIntensityInterpolator.Restart();
	}

	private void StartAmbientColorIntensityInterpolator(WyspaPogoda pogoda)
	{
		this.AmbientColorIntensityInterpolator.StartValue = this.AmbientColorIntensityInterpolator.EndValue;
		this.AmbientColorIntensityInterpolator.EndValue = this.WeatherAmbientColorIntensities[(int)pogoda];
		this.AmbientColorIntensityInterpolator.Restart();
	}

	/// <summary>
	/// Storm also sends away swans blocking the pass and arms the first thunderbolt timer.
	/// </summary>
	private void OnBurzowaWeatherEnabled()
	{
		this.SwitchRain(true);
		if (this.Scene.AreSwansBlockingPass())
		{
			this.Scene.GoAwaySwans();
		}
		this.StartLightIntensitiesInterpolator(WyspaPogoda.Burzowa);
		this.StartAmbientColorIntensityInterpolator(WyspaPogoda.Burzowa);
		this.RestartThunderboltTrigger();
	}

	/// <summary>
	/// Rain stays on when the new weather is Deszczowa, which uses the rain emitter too.
	/// </summary>
	private void OnBurzowaWeatherDisabled()
	{
		if (this.pogodaType != WyspaPogoda.Deszczowa)
		{
			this.SwitchRain(false);
		}
	}

	private void RestartThunderboltTrigger()
	{
		// Float Range includes both ends, so the next strike comes 2 to 7 seconds later.
		float period = UnityEngine.Random.Range(2f, 7f);
		this.ThunderboltTrigger.SetPeriod(period);
		this.ThunderboltTrigger.Restart();
	}

	/// <summary>
	/// The flare burst lasts until FlaresTimer ticks in Update, 3.5 seconds later.
	/// </summary>
	private void OnPromienWeatherEnabled(bool instant)
	{
		this.StartLightIntensitiesInterpolator(WyspaPogoda.Promien);
		this.StartAmbientColorIntensityInterpolator(WyspaPogoda.Promien);
		if (!instant)
		{
			this.FlaresParticleEmitterPromien.emit = true;
			this.FlaresTimer.Restart();
		}
	}

	private void OnPromienWeatherDisabled()
	{
	}

	/// <summary>
	/// Flies are released only while some are not yet telekinesed; otherwise the buzzing stays
	/// muted.
	/// </summary>
	private void OnDeszczowaWeatherEnabled()
	{
		this.SwitchRain(true);
		if (!this.Scene.AreAllFliesTelekinesed())
		{
			this.SoundBzyczenieMuch.mute = false;
			this.Scene.UnleashFlies();
			GameObject gameObject = GameObject.Find("/MUCHY");
			gameObject.GetComponent<Collider>().enabled = true;
		}
		else
		{
			this.SoundBzyczenieMuch.mute = true;
		}
		this.StartLightIntensitiesInterpolator(WyspaPogoda.Deszczowa);
		this.StartAmbientColorIntensityInterpolator(WyspaPogoda.Deszczowa);
	}

	/// <summary>
	/// Rain is kept on only when the new weather is Burzowa; the flies and their collider are
	/// always withdrawn.
	/// </summary>
	private void OnDeszczowaWeatherDisabled()
	{
		if (this.pogodaType != WyspaPogoda.Burzowa)
		{
			this.SwitchRain(false);
		}
		GameObject gameObject = GameObject.Find("/MUCHY");
		gameObject.GetComponent<Collider>().enabled = false;
		this.SoundBzyczenieMuch.mute = true;
		this.Scene.FliesAway();
	}

	private void OnSlonecznaWeatherEnabled()
	{
		this.StartLightIntensitiesInterpolator(WyspaPogoda.Sloneczna);
		this.StartAmbientColorIntensityInterpolator(WyspaPogoda.Sloneczna);
	}

	private void OnSlonecznaWeatherDisabled()
	{
	}

	private void OnPochmurnaWeatherEnabled()
	{
		this.StartLightIntensitiesInterpolator(WyspaPogoda.Pochmurna);
		this.StartAmbientColorIntensityInterpolator(WyspaPogoda.Pochmurna);
	}

	private void OnPochmurnaWeatherDisabled()
	{
	}

	public void OnDivaChangedMusic(WyspaPogoda whichMusic)
	{
		this.ChangeWeatherTo(whichMusic, false);
	}

	public void OnAllFliesTelekinesed()
	{
		this.SoundBzyczenieMuch.mute = true;
	}

	/// <summary>
	/// Reads the same two ints Write stores, in the same order; only the fields are restored, no
	/// visuals change.
	/// </summary>
	public void Read(GameBinaryReader reader)
	{
		this.pogodaType = (WyspaPogoda)reader.ReadInt32();
		this.PreviousPogodaType = (WyspaPogoda)reader.ReadInt32();
	}

	public void Write(GameBinaryWriter writer)
	{
		writer.Write((int)this.pogodaType);
		writer.Write((int)this.PreviousPogodaType);
	}

	/// <summary>
	/// Interpolated values are applied only on frames where each interpolator's Update returns
	/// true.
	/// </summary>
	public void Update()
	{
		if (this.FlaresTimer.Tick())
		{
			this.FlaresParticleEmitterPromien.emit = false;
		}
		if (this.LightIntensitiesInterpolator.Update())
		{
			for (int i = 0; i < this.Lights.Length; i++)
			{
				// Example: a light cached at 2 with interpolated factor 0.4 gets intensity 0.8.
				this.Lights[i].intensity = this.LightsIntensity[i] * this.LightIntensitiesInterpolator.Value;
			}
		}
		if (this.ViolettLightIntensityInterpolator.Update())
		{
			this.ViolettLight.intensity = this.ViolettLightIntensityInterpolator.Value;
		}
		if (this.AmbientColorIntensityInterpolator.Update())
		{
			this.SetAmbientColor(new Color(this.AmbientColor.r * this.AmbientColorIntensityInterpolator.Value, this.AmbientColor.g * this.AmbientColorIntensityInterpolator.Value, this.AmbientColor.b * this.AmbientColorIntensityInterpolator.Value, this.AmbientColor.a));
		}
		if (this.pogodaType == WyspaPogoda.Burzowa)
		{
			if (this.ThunderboltTrigger.Tick())
			{
				// Int Range excludes the upper bound, so this picks one of the four thunderbolts,
				// 0 to 3.
				int first = UnityEngine.Random.Range(0, 4);
				this.Thunderbolts[first].ThunderInduction();
				int chance = UnityEngine.Random.Range(0, 100);
				// chance is 0 to 99, so values 71 to 99 give a 29% chance of a second roll; it
				// fires only when it differs from the first (3 in 4), about 21.75% per strike.
				if (chance > 70)
				{
					int second = UnityEngine.Random.Range(0, 4);
					if (second != first)
					{
						this.Thunderbolts[second].ThunderInduction();
					}
				}
				this.ThunderboltSound.Play();
				this.StartLightPulsation();
				this.RestartThunderboltTrigger();
			}
			// All four thunderbolts are updated every stormy frame, not only the ones just
			// triggered.
			for (int j = 0; j < 4; j++)
			{
				this.Thunderbolts[j].Update();
			}
			if (this.m_bPulsationEnabled)
			{
				this.UpdateLightPulsation();
			}
		}
	}

	/// <summary>
	/// Restarts a 1.3-second pulsation even if one is running; Update drives it while in storm.
	/// </summary>
	private void StartLightPulsation()
	{
		this.m_fLightPulsationCurrentTime = 0f;
		this.m_fLightPulsationDuration = 1.3f;
		this.m_fLightPulsationAngle = 0f;
		this.m_fLightPulsationAmplitude = 1f;
		this.m_bPulsationEnabled = true;
	}

	/// <summary>
	/// Pulses six times over the duration; wave = -cos starts at -1, so each pulse begins dark, and
	/// fade = (1 - progress)^3 damps it to nothing by the end.
	/// </summary>
	private void UpdateLightPulsation()
	{
		float pulses = 6f;
		this.m_fLightPulsationCurrentTime += Time.deltaTime;
		if (this.m_fLightPulsationCurrentTime > this.m_fLightPulsationDuration)
		{
			// Clamping to the duration makes the last frame land exactly at progress 1, where
			// every offset is zero.
			this.m_fLightPulsationCurrentTime = this.m_fLightPulsationDuration;
			this.m_bPulsationEnabled = false;
		}
		float progress = this.m_fLightPulsationCurrentTime / this.m_fLightPulsationDuration;
		this.m_fLightPulsationAngle = 6.2831855f * progress * pulses;
		float wave = -Mathf.Cos(this.m_fLightPulsationAngle);
		float fade = Mathf.Pow(1f - progress, 3f);
		this.m_fLightPulsationAmplitude = fade;
		// At progress 0, wave is -1 and fade is 1, so t = 0 and the layer shows the minimum
		// colour.
		float t = 0.5f + this.m_fLightPulsationAmplitude * wave * 0.5f;
		this.pogoda[0].renderer.material.color = Color.Lerp(this.m_PulsationMinColor, this.m_PulsationMaxColor, t);
		// Offsets are half the headroom up to 1. Example: ambient base 0.5 gives range 0.25; at
		// progress 1/12, wave is 1 and fade is about 0.771, so ambient is (0.25·0.771 +
		// 0.25)·0.594 + 0.5, about 0.763.
		float ambientRange = (1f - this.AmbientColorIntensityInterpolator.Value) / 2f;
		float lightRange = (1f - this.ViolettLightIntensities[0]) / 2f;
		float ambientIntensity = wave * ambientRange;
		float lightIntensity = wave * lightRange;
		// Only the bright half of each pulse is damped here; the dark half reaches zero offset
		// once range is added.
		if (wave > 0f)
		{
			ambientIntensity *= fade;
			lightIntensity *= fade;
		}
		ambientIntensity += ambientRange;
		lightIntensity += lightRange;
		// Ambient fades with the square of fade and so settles faster than the violet light.
		float ambientFade = Mathf.Pow(fade, 2f);
		ambientIntensity *= ambientFade;
		lightIntensity *= fade;
		ambientIntensity += this.AmbientColorIntensityInterpolator.Value;
		this.SetAmbientColor(new Color(this.AmbientColor.r * ambientIntensity, this.AmbientColor.g * ambientIntensity, this.AmbientColor.b * ambientIntensity, this.AmbientColor.a));
		// The violet light settles on the first table entry, not on its interpolated value.
		lightIntensity += this.ViolettLightIntensities[0];
		this.ViolettLight.intensity = lightIntensity;
	}

	private const string CLIP_ALTAR_OPEN_CLOSE = "Kamienie_rozbicie";

	public WyspaScene Scene;

	public Material AmbientMaterial;

	private Color AmbientColor;

	public Renderer[] materialSources;

	private List<Material> mats = new List<Material>();

	/// <summary>
	/// Target light factors, one per weather, indexed by the weather's int value; the last two are
	/// equal.
	/// </summary>
	private float[] WeatherLightIntensities = new float[]
	{
		0.1f,
		0.2f,
		0.4f,
		1f,
		1f
	};

	private float[] WeatherAmbientColorIntensities = new float[]
	{
		0.5f,
		0.7f,
		0.8f,
		1f,
		1f
	};

	private float[] ViolettLightIntensities = new float[]
	{
		0.18f,
		0.28f,
		0.38f,
		0.47f,
		0.47f
	};

	private const int _THUNDERBOLTS_NO = 4;

	private const int _LIGHT_PULSATIONS_PERIODS_NO = 6;

	public SoundPlayer ThunderboltSound;

	public Piorun[] Thunderbolts;

	public Light[] Lights;

	public Light ViolettLight;

	private float[] LightsIntensity;

	public GameObject[] pogoda;

	public GameObject[] piorun;

	public GameObject Altar;

	public AudioSource SoundBzyczenieMuch;

	public ParticleEmitter RainParticleEmitterDeszczowa;

	public ParticleEmitter RainParticleEmitterBurzowa;

	public ParticleEmitter FlaresParticleEmitterPromien;

	public ParticleRenderer RainParticleRenderer;

	/// <summary>
	/// Period 0 is only an initial value; RestartThunderboltTrigger sets a random period before
	/// each use.
	/// </summary>
	private SimpleTimer ThunderboltTrigger = new SimpleTimer(0f, SimpleTimer.TimerType.ONCE);

	private SimpleTimer FlaresTimer = new SimpleTimer(3.5f, SimpleTimer.TimerType.ONCE);

	private FloatInterpolator LightIntensitiesInterpolator = new FloatInterpolator(0f, 0f, 1.5f);

	private FloatInterpolator ViolettLightIntensityInterpolator = new FloatInterpolator(0f, 0f, 1.5f);

	private FloatInterpolator AmbientColorIntensityInterpolator = new FloatInterpolator(0f, 0f, 2.5f);

	private float timeLeft;

	public float changeLength = 5f;

	private WyspaPogoda pogodaType = WyspaPogoda.Sloneczna;

	private WyspaPogoda PreviousPogodaType = WyspaPogoda.Sloneczna;

	private float m_fLightPulsationAngle;

	private float m_fLightPulsationCurrentTime;

	private float m_fLightPulsationDuration;

	private float m_fLightPulsationAmplitude;

	private Color m_PulsationMinColor = new Color(0f, 0f, 0f, 255f);

	private Color m_PulsationMaxColor = new Color(1f, 1f, 1f, 255f);

	private bool m_bPulsationEnabled;

	public enum PogodaState
	{
		Changing,
		None
	}
}
