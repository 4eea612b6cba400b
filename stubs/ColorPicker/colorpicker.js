/*
 * Stand-in for the admin colour picker (colorpicker(id, title)); the real script is not available from the
 * package registries this project uses. MyControls.TextColor writes a hidden field #id, a link #ColorShow<id>
 * and a holder #Color<id>; this stand-in puts a colour input in the holder and writes the chosen colour
 * into #id and into the text colour of the field #title.
 */
function colorpicker(id, title) {
    var holder = document.getElementById("Color" + id);
    var field = document.getElementById(id);
    if (!holder || !field) return;
    if (holder.innerHTML !== "") { holder.innerHTML = ""; return; }
    var input = document.createElement("input");
    input.type = "color";
    input.value = /^#[0-9a-fA-F]{6}$/.test(field.value) ? field.value : "#000000";
    var clear = document.createElement("a");
    clear.href = "javascript:void(0)";
    clear.innerHTML = "&nbsp;清除";
    var apply = function (val) {
        field.value = val;
        var show = document.getElementById("ColorShow" + id);
        if (show) show.style.backgroundColor = val;
        var target = document.getElementById(title);
        if (target) target.style.color = val;
    };
    input.onchange = function () { apply(input.value); };
    clear.onclick = function () { apply(""); holder.innerHTML = ""; };
    holder.appendChild(input);
    holder.appendChild(clear);
}
