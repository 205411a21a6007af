using UnityEngine;

/// <summary>
/// Plays the sound effects through one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [SerializeField]
    private AudioSource SfxSource;

    [Header("音效, 依 SoundItem 順序")]
    [SerializeField]
    private AudioClip[] SfxClips;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySfx(SoundItem item)
    {
        if (Instance == null) return;
        Instance.SfxSource.PlayOneShot(Instance.SfxClips[(int)item]);
    }
}
