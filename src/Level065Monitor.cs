/*
 * Using the required entity on the monitor runs one chained animation. The screen lights, the
 * print symbol appears, and the printer dot blinks. The print symbol then gives way to a key
 * symbol, and finally the printer's collider is enabled so Level065Printer can be clicked.
 */
using DG.Tweening;
using UnityEngine;

public class Level065Monitor : UseEntityBehaviour {
    public SpriteRenderer monitorLight;
    public SpriteRenderer lightDot;
    public SpriteRenderer keySymbol;
    public SpriteRenderer printSymbol;

    public SpriteRenderer printerLightDot;
    public Collider2D printerCollider;

    public override void OnEntityUsed() {
        GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("Printer");
        monitorLight.DOFade(1, 0.3f)
            .OnComplete(() => {
                lightDot.DOFade(1, 0.5f).SetEase(Ease.OutBack).
                    OnComplete(() => {
                        printSymbol.DOFade(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
                            // The five fades start at 0, 0.6, 1.2, 1.8 and 2.4 s and each lasts
                            // 0.5 s, so they run on, off, on, off, on without overlap. Only the
                            // last one's completion continues the chain, at 2.9 s.
                            printerLightDot.DOFade(1, 0.5f);
                            printerLightDot.DOFade(0, 0.5f).SetDelay(0.6f);
                            printerLightDot.DOFade(1, 0.5f).SetDelay(1.2f);
                            printerLightDot.DOFade(0, 0.5f).SetDelay(1.8f);
                            printerLightDot.DOFade(1, 0.5f).SetDelay(2.4f).SetEase(Ease.OutBack)
                                .OnComplete(() => {
                                    printSymbol.DOFade(0, 0.3f).OnComplete(() => {
                                        keySymbol.DOFade(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
                                            printerLightDot.DOFade(0, 0.3f).OnComplete(() => {
                                                printerCollider.enabled = true;
                                                AudioManager.Instance.PlaySound("Bell");
                                            });
                                        });
                                    });
                                });
                        });
                    });
            });

        // Help is advanced right away, not when the chain ends.
        HelpManager.Instance.SwitchToNextFrame(5);
    }
}
