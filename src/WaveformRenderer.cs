/*
 * Draws the audio clips of a Record as a line waveform on the attached Image. A record change or a
 * camera aspect change only sets a flag, and the next OnGUI call clears it and redraws, so several
 * requests between GUI passes cause one redraw. Redraw thins the samples and lays them out in
 * frame pixels, then CreateLineTexture draws them into a new sprite.
 */
using System.Collections.Generic;
using MimeVio.BitmapDrawing;
using UnityEngine;
using UnityEngine.UI;

public class WaveformRenderer : MonoBehaviour
{
    public RectTransform Frame;
    public Color InnerColor;
    public Color OuterColor;

    private Record currentRecord;
    private Image image;
    private bool redrawNextUpdate;
    private Sprite waveformSprite;

    public void OnEnable()
    {
        image = GetComponent<Image>();
        // Paired with the removal in OnDisable, so a disabled renderer gets no aspect callbacks.
        AC.CustomCamera2D.OnAspectChanged += OnAspectChanged;
    }

    public void OnDisable()
    {
        AC.CustomCamera2D.OnAspectChanged -= OnAspectChanged;
    }

    public void OnGUI()
    {
        if (!redrawNextUpdate)
        {
            return;
        }
        redrawNextUpdate = false;
        Redraw();
    }

    private void OnAspectChanged()
    {
        redrawNextUpdate = true;
    }

    public void ChangeRecord(Record record)
    {
        currentRecord = record;
        redrawNextUpdate = true;
    }

    private void Redraw()
    {
        // With no record the previous sprite stays as it is.
        if (currentRecord == null)
        {
            return;
        }

        var screenRect = RectTransformUtility.CalculateRelativeRectTransformBounds(Frame);
        var size = screenRect.size;
        var dataPoints = new List<float>();

        var totalLength = 0f;
        foreach (var clip in currentRecord.Clips)
        {
            var data = new float[clip.samples * clip.channels];
            clip.GetData(data, 0);
            totalLength += data.Length / clip.frequency;
            // The step through the interleaved samples, for example 44100 / 200 = 220, keeps about
            // 200 points per second per channel.
            var freq = clip.frequency / 200;
            // We don't want data points for each sample, just for important frequencies
            for (var i = 0; i < data.Length; i += freq)
            {
                dataPoints.Add(data[i]);
            }
        }

        var pointsPerPixel = 4;

        var waveformPoints = new List<Vector3>();
        for (var i = 0; i < dataPoints.Count; i++)
        {
            var x = i / (float)pointsPerPixel;
            // A sample in -1..1 spans up to half the frame height above or below the centre line.
            var y = dataPoints[i] * size.y / 2;
            // If the points fit at 4 per pixel, they are stretched over the frame: 400 points and
            // width 500 give x = i / 400 * 500. Otherwise x = i / 4 and the waveform is wider than
            // the frame.
            if (dataPoints.Count / pointsPerPixel <= size.x)
            {
                x = i / (float) dataPoints.Count * size.x;
            }

            waveformPoints.Add(new Vector3(x, y, 0));
        }

        // The texture is at least the frame width, or wider when the points overflow it.
        var width = Mathf.Max(Mathf.CeilToInt(waveformPoints[waveformPoints.Count - 1].x), Mathf.CeilToInt(size.x));

        CreateLineTexture(waveformPoints, width, Mathf.RoundToInt(size.y));
    }

    private void CreateLineTexture(List<Vector3> linePoints, int width, int height)
    {
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false, true)
        {
            filterMode = FilterMode.Point,
            wrapMode = TextureWrapMode.Clamp
        };

        // Shifts every point up by half the height, so a zero sample lands on the middle row.
        var offset = new Vector3(0, height / 2f);
        for (var i = 0; i < linePoints.Count - 1; i++)
        {
            texture.DrawLine(offset.y, linePoints[i] + offset, linePoints[i + 1] + offset, InnerColor, OuterColor);
        }

        var lastPoint = linePoints[linePoints.Count - 1];
        // Continues the line at the centre from the last point to the right edge.
        texture.DrawLine(lastPoint + offset, new Vector3(width, Mathf.RoundToInt(offset.y)), OuterColor);
        texture.Apply();


        // Each redraw makes a new texture and sprite, so the previous ones are freed.
        if (waveformSprite != null)
        {
            Destroy(waveformSprite.texture);
            Destroy(waveformSprite);
        }
        image.sprite = waveformSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
            new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect);
        // Sets the Image width to the texture width.
        image.rectTransform.sizeDelta = new Vector2(width, 0);
    }
}
