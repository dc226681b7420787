// The host's part of the engine: the player's taps and drags from typed commands, and the screen printed.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class Scene
{
    /// <summary>
    /// Screen y in pixels at which every drag and mouse slide runs; only x moves along a slide.
    /// </summary>
    const float FingerY = 300;

    /// <summary>Runs one command and the frames it takes; answers what went wrong, or null.</summary>
    public string Do(string line)
    {
        // Empty words are dropped, so extra spaces are harmless and a blank line answers null.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        // Parsing uses the invariant culture, so "0.5" reads the same under any locale; a missing
        // or non-numeric word throws out of Do.
        float Arg(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "drag":
            case "mouse":
                Slide(w[0] == "drag", Arg(1), Arg(2));
                return null;
            case "wait":
                // wait 1.5 runs Math.Round(1.5 * 60) = 90 frames.
                Engine.Run(Arg(1));
                return null;
            case "escape":
                // Escape is held for exactly one frame, so a script polling GetKey sees it once.
                Engine.Key("escape", true);
                Engine.Frame();
                Engine.Key("escape", false);
                return null;
            case "show":
                return null;
            case "skin":
                int n = (int)Arg(1);
                // An index outside ps.sb is answered as a problem instead of throwing.
                if (n < 0 || n >= ps.sb.Length) return "no skin " + n;
                return Press(ps.sb[n].gameObject, ps.sb[n].Zatwierdz);
        }
        // Any other line must be a whole button name registered by Button, such as "stars 3".
        return buttons.TryGetValue(line.Trim(), out var b) ? Press(b.button, b.press) : "unknown command: " + line;
    }

    string Press(GameObject button, Action press)
    {
        // A hidden button cannot be pressed; its name comes back as the problem.
        if (!button.activeInHierarchy) return "not on screen: " + button.name;
        // The click sound plays before the action; a script exception lands in Engine.Errors
        // instead of ending the run.
        Engine.Call(() => { Engine.Find<Click>().First().OdegrajDzwiek(); press(); });
        Engine.Frame();
        return null;
    }

    void Slide(bool touch, float from, float to)
    {
        // Eleven points in tenths of the way, one per frame: 100 to 600 gives x = 100, 150, …,
        // 600.
        for (int i = 0; i <= 10; i++)
        {
            var p = new Vector3(from + (to - from) * i / 10, FingerY);
            if (touch) Engine.Touch(p);
            else Engine.Mouse(true, p);
            Engine.Frame();
        }
        // The release gets its own frame, so GetMouseButtonUp, which compares with the frame
        // before, sees it.
        if (touch) Engine.Touch(null);
        else Engine.Mouse(false, new Vector3(to, FingerY));
        Engine.Frame();
    }

    public string Screen()
    {
        var s = new StringBuilder();
        // Open pop-ups and overlays by name, appended to the screen's name in the header.
        string shown = string.Join(", ", new[] { unlock, ps.panelPodpowiedzGO, rateUs, record, gz.tutorial }.Where(g => g.activeInHierarchy).Select(g => g.name));
        s.AppendLine($"== {screens.FirstOrDefault(g => g.activeSelf)?.name ?? "no screen"}{(shown == "" ? "" : " + " + shown)} ==");
        foreach (Text t in Engine.Find<Text>().Where(t => t.enabled && t.text != ""))
            s.AppendLine($"  {t.transform.parent?.name}/{t.name}: {t.text.Replace("\n", " | ")}");
        // Images are listed only when partly filled or see-through; those inside skin buttons get
        // their own line below.
        foreach (Image i in Engine.Find<Image>().Where(i => i.enabled && (i.fillAmount < 1 || i.color.a < 1) && i.transform.parent.GetComponent<SkinButton>() == null))
            s.AppendLine($"  image {i.name}: fill {i.fillAmount:0.00} alpha {i.color.a:0.00}");
        string shownButtons = string.Join(", ", buttons.Where(b => b.Value.button.activeInHierarchy && !b.Key.StartsWith("stars"))
            .Select(b => b.Key + (b.Value.button.GetComponentsInChildren<Transform>().Any(t => t.name == "!") ? " !" : "")));
        if (shownButtons != "") s.AppendLine("  buttons: " + shownButtons);
        if (unlock.activeInHierarchy) s.AppendLine("  unlocked skin: " + ps.pilkaUnlock.sprite?.name);
        if (rateUs.activeInHierarchy) s.AppendLine("  stars: " + ru.gwiazdkiOff.Count(g => g.activeSelf));
        // n is the index the skin command takes.
        for (int n = 0; ps.sb != null && n < ps.sb.Length; n++)
        {
            SkinButton b = ps.sb[n];
            if (!b.gameObject.activeInHierarchy) continue;
            s.Append($"  skin {n} {b.ps.name}: ");
            // A skin counts as locked while its progress image is enabled: fill 0.4 prints "locked
            // 40%".
            s.Append(b.progress.enabled ? $"locked {b.progress.fillAmount:0%}" : "unlocked");
            if (b.znakZapytania.activeSelf) s.Append(" ?");
            if (b.znakZatwierdzenia.enabled) s.Append(" selected");
            if (b.wykrzyknik.activeSelf) s.Append(" !");
            if (b.transform.localScale.x != 1) s.Append($" (pulse {b.transform.localScale.x:0.00})");
            s.AppendLine();
        }
        s.AppendLine($"  keeper x {keeper.transform.position.x:0.00} shirt {keeper.srLudzik.sprite?.name}, options menu {options.opcje.GetInteger("Opcje")}");
        foreach (Pilka p in Engine.Find<Pilka>())
            s.AppendLine($"  {p.name} {p.srPilka.sprite?.name} at {p.transform.position}");
        return s.ToString();
    }
}
